/*
 * Reads scan, goods, bill and lot data, either from the local temporary data connection or through
 * remote queries inherited from ClsDataOPControl, and turns it into DataTables, into goods records
 * packed into a caller-supplied byte buffer, or into binary download files. The query methods
 * build SQL by appending optional "and" filters to a "where 1=1" base, so an empty argument drops
 * that filter. The Char methods run one of those queries, in some modes retry with barcode and
 * goods ID swapped, and hand each row to ClsRealTimeControl.ReturnGoodsInfo4, which advances a
 * running write position. The file builders store multi-byte numbers by reversing BitConverter
 * output, which puts the most significant byte first on a little-endian host. get_BillFile and
 * get_BaseFile emit header, index and data blocks. The two goods-file methods emit 4096-byte-paged
 * record files and then a sorted goods-ID index file, and in one case a lot file, built from lists
 * collected during the first pass.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using DBAccess.EAI;
using System.IO;
using System.Collections;
using BRATENO.Properties;
using Boundary.BRATANIA;

namespace Control.STK
{
    /// <summary>
    /// Query and file-export operations layered on ClsDataOPControl; the class declares no fields
    /// of its own, so each call depends only on its arguments, the base queries and ClsGlobal
    /// settings.
    /// </summary>
    public class Cls787DataQueryControl : ClsDataOPControl
    {
        
        /// <summary>
        /// 统计数据有多少记录数
        /// </summary>
        /// <returns></returns>
        public DataTable getRecordCount()
        {
            // Groups ScanInfo by nOrginType and returns one row per type with qty (the row count)
            // and Amount; iif(isnull(sum(nAmount)),0,...) makes a group whose amounts are all null
            // report 0 instead of a null value.
            string strSql = "select nOrginType,count(*) as qty," +
                "iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount " +
                "  from ScanInfo group by nOrginType order by nOrginType";
            // Runs on ClsGlobal.objTempDataConnect, the connection every local query in this class
            // uses.
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="ntype">盘点状态</param>
        /// <param name="barcode">记录的条码</param>
        /// <param name="starttime">盘点开始时间</param>
        /// <param name="endtime">盘点结束时间</param>
        /// <param name="selfID">选择的业务单据</param>
        /// <returns></returns>
        public DataTable getconBarcordCount(byte ntype, string barcode, string starttime, string endtime,string selfID,string lotNo)
        {
            // Starting from "where 1=1" lets each optional filter below be appended the same way
            // with "and", whether or not an earlier filter was added.
            string strSql = "select count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount from ScanInfo where 1=1 ";
            // ntype is a byte, so it is never negative; passing 255 skips the nOrginType filter,
            // while 0 to 254 restrict the count to that type.
            if (ntype >= 0 && ntype < 255)
            {
                strSql += "and nOrginType=" + ClsCommon.GetSqlString((int)ntype);
            }

            // Each string argument must be non-null because Length is read directly; an empty
            // string leaves that column unfiltered. Example: barcode "" and selfID "S01" count
            // only rows whose cSelfID matches S01, across all barcodes.
            if (barcode.Length > 0)
            {
                strSql += "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }

            if (selfID.Length > 0)
            {
                strSql += "and cSelfID=" + ClsCommon.GetSqlString(selfID);
            }

            if (lotNo.Length > 0)
            {
                strSql += "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }

            // starttime and endtime bound cOPTime inclusively; either one can be given alone to
            // get an open-ended range, and both empty means no time filter.
            if (starttime.Length > 0)
            {
                strSql += "and cOPTime>=" + ClsCommon.GetSqlString(starttime);
            }

            if (endtime.Length > 0)
            {
                strSql += "and cOPTime<=" + ClsCommon.GetSqlString(endtime);
            }

            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

        /// <summary>
        /// 查询商品信息GoodsInfo
        /// </summary>
        /// <param name="barcode">记录的条码</param>
        /// <param name="selfID">选择的业务单据</param>
        /// <returns></returns>
        public DataTable getconGoods(string barcode, string selfID)
        {
            // Aggregates GOODS per goods ID and barcode pair: lotcount counts the rows that carry
            // a non-empty cBatch, qty sums famount over those rows, and the descriptive and price
            // columns take the max of the group. Example: three rows for one pair with batches
            // "B1", "" and "B2" and amounts 2, 3 and 5 give lotcount 2 and qty 10.
            string strSql = "SELECT cgoodsID AS goodsID, cbarcode AS barcode, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount, " +
                " max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(finprice) AS inprice, " +
                "max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty,max(cProductDate) as ProductDate,"+
                "max(cRemark) as Remark" +
                " FROM GOODS  where 1=1 ";

            if (barcode.Length > 0)
            {
                strSql += "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }

            if (selfID.Length > 0)
            {
                // Here selfID filters the goods ID column cgoodsID, not cSelfID as in
                // getconBarcordCount.
                strSql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }

            // GROUP BY is appended only after all filters so the WHERE clause is complete; ORDER
            // BY returns rows in goods ID then barcode order, which is the order the packing
            // methods consume them in.
            strSql += " GROUP BY cgoodsID, cbarcode order BY cgoodsID, cbarcode";

            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }
        /// <summary>
        /// 查询单据信息BillInfo
        /// </summary>
        /// <param name="barcode">记录的条码</param>
        /// <param name="selfID">选择的业务单据</param>
        /// <returns></returns>
        public DataTable getconBills(string bill,string barcode, string selfID)
        {
            // Same aggregation as getconGoods but over BILLS and also keyed by cBillNo, so one
            // goods/barcode pair that appears in two bills yields two rows; no date or remark
            // columns are returned.
            string strSql = "SELECT cBillNo as Bill,cgoodsID AS goodsID, cbarcode AS barcode," +
                " sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount, " +
                " max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(finprice) AS inprice," +
                " max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty FROM BILLS  where 1=1 ";

            // bill, barcode and selfID are each optional; an empty string adds no condition, and
            // all three empty returns every bill line grouped.
            if (bill.Length > 0)
            {
                strSql += "and cBillNo=" + ClsCommon.GetSqlString(bill);
            }

            if (barcode.Length > 0)
            {
                strSql += "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }

            if (selfID.Length > 0)
            {
                strSql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }

            strSql += " GROUP BY cBillNo,cgoodsID, cbarcode order BY cBillNo,cgoodsID, cbarcode";

            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

        /// <summary>
        /// 查询批次信息LotInfo
        /// </summary>
        /// <param name="barcode">记录的条码</param>
        /// <param name="selfID">选择的业务单据</param>
        /// <returns></returns>
        public DataTable getconLots(string barcode, string selfID)
        {
            // Lists the batches in GOODS: one row per distinct cBatch value with the earliest
            // production date, the latest expiry date and the summed quantity; rows without a
            // batch form their own group.
            string strSql = "SELECT cBatch AS Batch,min(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate, sum(famount) AS qty FROM GOODS  where 1=1 ";

            if (barcode.Length > 0)
            {
                strSql += "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }

            if (selfID.Length > 0)
            {
                strSql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }

            strSql += " GROUP BY cBatch order BY cBatch";

            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

       /// <summary>
       /// 查询商品信息,并格式化返回
       /// </summary>
       /// <param name="isLocal">是否是连接到本地进行查询</param>
       /// <param name="data">返回的格式化之后的字节数组</param>
       /// <param name="start">data开始处理的位置</param>
       /// <param name="barcode">记录的条码</param>
       /// <param name="selfID">选择的业务单据</param>
       /// <returns>返回处理之后的位置</returns>
        public int getconGoodsChar3(bool isLocal, byte[] data, int start, string barcode, string selfID,
            string shopCode, int isBlurQery)
        {
            // Forwards with isWIFI false, so only isBlurQery decides the swapped-argument retry,
            // and the 15-row and 720-byte limits apply.
            return getconGoodsChar3(isLocal, data, start, barcode, selfID,shopCode,isBlurQery, false);

        }
        /// <summary>
        /// Packs matching goods rows into data starting at start and returns the offset after the
        /// last packed record; with no matching rows the result equals start. data must have room
        /// for what ReturnGoodsInfo4 writes within the limits applied below: 15 records or pos
        /// reaching 720 in the normal mode, 150 records in WIFI mode.
        /// </summary>
        public int getconGoodsChar3(bool isLocal, byte[] data, int start, string barcode, string selfID,
            string shopCode, int isBlurQery, bool isWIFI)
        {
            // pos is the running write offset; each ReturnGoodsInfo4 call receives it and returns
            // the offset just past the record it packed.
            int pos = start;
            string strgoodname = string.Empty;
            string strspec = string.Empty;
            string strunit = string.Empty;
            double stockqty = 0;
            double inprice = 0;
            double outprice = 0;
            double outprice2 = 0;
            string strbarcode = string.Empty;
            string strbm = string.Empty;
            int nlotCount = 0;
            string strProductDate = string.Empty;
            string strremark = string.Empty;
            int ntype = 0;
            int nCount = 0;
            DataTable tableInfo = null;
            // isLocal chooses the local GOODS aggregation; otherwise getDBconGoods, which also
            // takes shopCode, supplies the table.
            if (isLocal)
            {
                tableInfo = getconGoods(barcode,selfID);
            }
            else
            {
                tableInfo = getDBconGoods(barcode, selfID,shopCode);
            }
            // When the first lookup finds nothing, WIFI mode always retries, and the normal mode
            // retries only when isBlurQery is 1. The retry swaps selfID and barcode, so a value
            // entered in one slot is also tried as the other key. Example: barcode "123" with
            // selfID "" finds no such barcode, so the retry filters cgoodsID = 123 instead.
            if (isWIFI)
            {
                if (tableInfo == null || tableInfo.Rows.Count == 0)
                {
                    if (isLocal)
                    {
                        tableInfo = getconGoods(selfID, barcode);
                    }
                    else
                    {
                        tableInfo = getDBconGoods(selfID, barcode, shopCode);
                    }
                }
            }
            else
            {
                if (isBlurQery == 1)
                {
                    if (tableInfo == null || tableInfo.Rows.Count == 0)
                    {
                        if (isLocal)
                        {
                            tableInfo = getconGoods(selfID, barcode);
                        }
                        else
                        {
                            tableInfo = getDBconGoods(selfID, barcode, shopCode);
                        }
                    }
                }
            }

            // Rows are consumed in the table's order, so the row and byte limits below keep the
            // first matches in that order.
            if (tableInfo != null && tableInfo.Rows.Count > 0)
            {
                foreach (DataRow dr in tableInfo.Rows)
                {
                    // DataRow's indexer returns DBNull.Value rather than null for a database null,
                    // and DBNull.ToString() is empty, so these branches still run and yield an
                    // empty string; the else path only covers a null object.
                    if (dr["goodsID"] != null)
                    {
                        strbm = dr["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        strbm = string.Empty;
                    }

                    if (dr["barcode"] != null)
                    {
                        strbarcode = dr["barcode"].ToString().Trim();
                    }
                    else
                    {
                        strbarcode = string.Empty;
                    }

                    if (dr["goodsname"] != null)
                    {
                        strgoodname = dr["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        strgoodname = string.Empty;
                    }

                    if (dr["spec"] != null)
                    {
                        strspec = dr["spec"].ToString().Trim();
                    }
                    else
                    {
                        strspec = string.Empty;
                    }

                    if (dr["units"] != null)
                    {
                        strunit = dr["units"].ToString().Trim();
                    }
                    else
                    {
                        strunit = string.Empty;
                    }

                    // For numbers, the Length check is what maps a database null (empty text) to
                    // 0.0; non-empty text that double.Parse cannot read in the current culture
                    // throws, and this method does not catch it.
                    if (dr["qty"] != null && dr["qty"].ToString().Length > 0)
                    {
                        stockqty = double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        stockqty = 0.0;
                    }

                    if (dr["inprice"] != null && dr["inprice"].ToString().Length > 0)
                    {
                        inprice = double.Parse(dr["inprice"].ToString());
                    }
                    else
                    {
                        inprice = 0.0;
                    }

                    if (dr["outprice"] != null && dr["outprice"].ToString().Length > 0)
                    {
                        outprice = double.Parse(dr["outprice"].ToString());
                    }
                    else
                    {
                        outprice = 0.0;
                    }

                    if (dr["outprice2"] != null && dr["outprice2"].ToString().Length > 0)
                    {
                        outprice2 = double.Parse(dr["outprice2"].ToString());
                    }
                    else
                    {
                        outprice2 = 0.0;
                    }

                    // Only remote values are trimmed; local production date and remark text is
                    // passed on exactly as read.
                    if (dr["ProductDate"] != null)
                    {
                        strProductDate = dr["ProductDate"].ToString();
                        if (!isLocal)
                        {
                            strProductDate = strProductDate.Trim();
                        }
                    }

                    // The local query aliases this column as "Remark"; DataRow column lookup falls
                    // back to a case-insensitive match, so "remark" still finds it.
                    if (dr["remark"] != null)
                    {
                        strremark = dr["remark"].ToString();
                        if (!isLocal)
                        {
                            strremark = strremark.Trim();
                        }
                    }

                    // ntype ends up as 0x80 (1 × 0x80 = 128) for every row and is passed as the
                    // last argument of ReturnGoodsInfo4; getconBillsChar passes 0 there instead.
                    ntype = 0x01;
                    ntype *= 0x80;

                    // lotcount is the number of rows with a batch, as computed by the query; an
                    // empty value gives 0.
                    if (dr["lotcount"] != null && dr["lotcount"].ToString().Length > 0)
                    {
                        nlotCount = int.Parse(dr["lotcount"].ToString());
                    }
                    else
                    {
                        nlotCount = 0;
                    }
                    // The three branches make the same call, so the net rule is that a row is
                    // packed when blur or WIFI mode is on, or when barcode or selfID is non-empty.
                    // Nothing is packed when both keys are empty in the normal mode. The single |
                    // evaluates both bool operands, which gives the same result as ||.
                    if (isBlurQery == 1 | isWIFI)
                    {
                        pos = ClsRealTimeControl.ReturnGoodsInfo4(data, pos, strbm, strbarcode, strgoodname,
                            strspec, strunit,
                            stockqty, inprice, outprice, outprice2, strProductDate, strremark, nlotCount, ntype);
                    }
                    else if (barcode.Length > 0)
                    {
                        pos = ClsRealTimeControl.ReturnGoodsInfo4(data, pos, strbm, strbarcode, strgoodname,
                            strspec, strunit,
                            stockqty, inprice, outprice, outprice2, strProductDate, strremark, nlotCount, ntype);
                    }
                    else if (selfID.Length > 0)
                    {
                        pos = ClsRealTimeControl.ReturnGoodsInfo4(data, pos, strbm, strbarcode, strgoodname,
                            strspec, strunit,
                            stockqty, inprice, outprice, outprice2, strProductDate, strremark, nlotCount, ntype);
                    }

                    // nCount counts rows examined, including rows not packed, so the 15-row limit
                    // still ends the loop when nothing is being written.
                    nCount++;

                    // The 720 check runs after a record is written, so pos can pass 720 by up to
                    // one record's length; WIFI mode has no byte limit, only the 150-record cap.
                    if (!isWIFI)
                    {
                        if (nCount >= 15)
                        {
                            break;
                        }

                        if (pos >= 720)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (nCount >= 150)
                        {
                            break;
                        }
                    }
                }
            }

            // pos minus start is the number of bytes packed by this call.
            return pos;
        }

        /// <summary>
        /// 查询商品信息,并格式化返回
        /// </summary>
        /// <param name="isLocal">是否是连接到本地进行查询</param>
        /// <param name="data">返回的格式化之后的字节数组</param>
        /// <param name="start">data开始处理的位置</param>
        /// <param name="bill">单据</param>
        /// <param name="barcode">记录的条码</param>
        /// <param name="selfID">选择的业务单据</param>
        /// <returns>返回处理之后的位置</returns>
        public int getconBillsChar(bool isLocal, byte[] data, int start, string bill, string barcode, string selfID,
            int isBlurQery)
        {
            // Same packing flow as getconGoodsChar3, but for BILLS rows, without shopCode or WIFI
            // mode, and with empty date and remark fields; returns the offset after the last
            // packed record, or start when nothing matches.
            int pos = start;
            string strgoodname = string.Empty;
            string strspec = string.Empty;
            string strunit = string.Empty;
            double stockqty = 0;
            double inprice = 0;
            double outprice = 0;
            double outprice2 = 0;
            string strbarcode = string.Empty;
            string strbm = string.Empty;
            int nlotCount = 0;
            int nCount = 0;
            DataTable tableInfo = null;
            if (isLocal)
            {
                tableInfo = getconBills(bill,barcode, selfID);
            }
            else
            {
                tableInfo = getDBconBills(bill,barcode, selfID);
            }
            // With isBlurQery 1 and no rows, retries with barcode and selfID swapped while bill
            // stays the same. Example: bill "", barcode "" and selfID "X9" are retried as a search
            // for cbarcode = X9.
            if (isBlurQery == 1)
            {
                if (tableInfo == null || tableInfo.Rows.Count == 0)
                {
                    if (isLocal)
                    {
                        tableInfo = getconBills(bill, selfID, barcode);
                    }
                    else
                    {
                        tableInfo = getDBconBills(bill, selfID, barcode);
                    }
                }
            }
            // Field extraction below mirrors getconGoodsChar3: text columns are trimmed, and
            // numeric columns become 0 when their text is empty.
            if (tableInfo != null && tableInfo.Rows.Count > 0)
            {
                foreach (DataRow dr in tableInfo.Rows)
                {
                    if (dr["goodsID"] != null)
                    {
                        strbm = dr["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        strbm = string.Empty;
                    }

                    if (dr["barcode"] != null)
                    {
                        strbarcode = dr["barcode"].ToString().Trim();
                    }
                    else
                    {
                        strbarcode = string.Empty;
                    }

                    if (dr["goodsname"] != null)
                    {
                        strgoodname = dr["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        strgoodname = string.Empty;
                    }

                    if (dr["spec"] != null)
                    {
                        strspec = dr["spec"].ToString().Trim();
                    }
                    else
                    {
                        strspec = string.Empty;
                    }

                    if (dr["units"] != null)
                    {
                        strunit = dr["units"].ToString().Trim();
                    }
                    else
                    {
                        strunit = string.Empty;
                    }

                    if (dr["qty"] != null && dr["qty"].ToString().Length > 0)
                    {
                        stockqty = double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        stockqty = 0.0;
                    }

                    if (dr["inprice"] != null && dr["inprice"].ToString().Length > 0)
                    {
                        inprice = double.Parse(dr["inprice"].ToString());
                    }
                    else
                    {
                        inprice = 0.0;
                    }

                    if (dr["outprice"] != null && dr["outprice"].ToString().Length > 0)
                    {
                        outprice = double.Parse(dr["outprice"].ToString());
                    }
                    else
                    {
                        outprice = 0.0;
                    }

                    if (dr["outprice2"] != null && dr["outprice2"].ToString().Length > 0)
                    {
                        outprice2 = double.Parse(dr["outprice2"].ToString());
                    }
                    else
                    {
                        outprice2 = 0.0;
                    }

                    if (dr["lotcount"] != null && dr["lotcount"].ToString().Length > 0)
                    {
                        nlotCount = int.Parse(dr["lotcount"].ToString());
                    }
                    else
                    {
                        nlotCount = 0;
                    }

                    // Every row is packed here, whichever keys were given; empty date and remark
                    // and a type of 0 fill the fields that BILLS rows do not carry.
                    pos = ClsRealTimeControl.ReturnGoodsInfo4(data, pos, strbm, strbarcode, strgoodname,
                        strspec, strunit,
                        stockqty, inprice, outprice, outprice2, string.Empty, string.Empty, nlotCount, 0);

                    nCount++;
                    // Stops after 15 rows or once pos reaches 720, whichever comes first; as in
                    // the goods version, the byte check follows the write.
                    if (nCount >= 15)
                    {
                        break;
                    }

                    if (pos >= 720)
                    {
                        break;
                    }
                }
            }

            // Returns the offset where the next caller-written data can start.
            return pos;
        }

        /// <summary>
        /// 查询商品信息
        /// </summary>
        /// <param name="isLocal">是否是连接到本地进行查询</param>
        /// <param name="barcode">记录的条码</param>
        /// <param name="selfID">自编码</param>
        /// <param name="lotNo">批次号</param>
        /// <param name="strgoodsname">返回的商品名称</param>
        /// <param name="strspec">返回的规格</param>
        /// <param name="strunit">返回的单位</param>
        /// <param name="stockqty">返回的库存量</param>
        /// <param name="inprice">返回的进价</param>
        /// <param name="outprice">返回的售价</param>
        /// <returns>是否查询成功，0表示成功，-1表示未查询到相应的数据</returns>
        public int getGoodsInfo(bool isLocal, string barcode, string selfID,string lotNo, ref string strgoodname,
            ref string strspec, ref string strunit,
            ref double stockqty, ref double inprice, ref double outprice)
        {
            // Fills the ref outputs from the first row returned by base.getGoodsinfoData or
            // base.getDBGoodsinfoData; further rows, such as other batches of the same goods, are
            // ignored.
            DataTable infotable = null;
            if (isLocal)
            {
                infotable = base.getGoodsinfoData(barcode, selfID,lotNo);
            }
            else
            {
                infotable = base.getDBGoodsinfoData(barcode, selfID,lotNo);
            }

            if (infotable != null && infotable.Rows.Count > 0)
            {
                // Each ref output is overwritten only when its column is present and, for numbers,
                // non-empty; otherwise the caller's value passes through unchanged, so the values
                // the caller passes in act as defaults.
                if (infotable.Rows[0]["cgoodsname"] != null)
                {
                    strgoodname = infotable.Rows[0]["cgoodsname"].ToString().Trim();
                }

                if (infotable.Rows[0]["cspec"] != null)
                {
                    strspec = infotable.Rows[0]["cspec"].ToString().Trim();
                }

                if (infotable.Rows[0]["cunits"] != null)
                {
                    strunit = infotable.Rows[0]["cunits"].ToString().Trim();
                }

                if (infotable.Rows[0]["famount"] != null && infotable.Rows[0]["famount"].ToString().Length > 0)
                {
                    stockqty = double.Parse(infotable.Rows[0]["famount"].ToString());
                }

                if (infotable.Rows[0]["finprice"] != null && infotable.Rows[0]["finprice"].ToString().Length > 0)
                {
                    inprice = double.Parse(infotable.Rows[0]["finprice"].ToString());
                }

                if (infotable.Rows[0]["foutprice_1"] != null && infotable.Rows[0]["foutprice_1"].ToString().Length > 0)
                {
                    outprice = double.Parse(infotable.Rows[0]["foutprice_1"].ToString());
                }

                // 0 means found; outprice comes from foutprice_1 only.
                return 0;
            }
            else
            {
                // On no data only strgoodname changes, to the localised not-found resource text,
                // and -1 is returned; the other ref values stay as the caller set them.
                strgoodname = Resources.rsQueryNotFind;
                return -1;
            }
        }

        /// <summary>
        /// Fetches the whole table for filetype, with all six remaining filters empty, from the
        /// local or remote base query; any exception is logged and becomes a null result, which the
        /// file builders report as -1.
        /// </summary>
        public DataTable get_BaseDatas(string filetype, bool isLocal)
        {
            string strlog = string.Empty;
            try
            {
                DataTable filetable = null;
                if (isLocal)
                {
                    filetable = base.getDatasinfoData(filetype, string.Empty, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    filetable = base.getDBDatasinfoData(filetype, 
                        string.Empty,string.Empty,string.Empty,
                        string.Empty,string.Empty,string.Empty);
                }

                return filetable;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strlog);
            }
            finally
            {
            }
            return null;
        }
        /// <summary>
        /// 生成需要下载的单据数据文件
        /// </summary>
        /// <param name="ctype">数据类型</param>
        /// <param name="filetype">数据文件类型</param>
        /// <param name="isLocal">是否脱机数据</param>
        /// <param name="path">路径</param>
        /// <param name="filepathname">全路径文件名，也可以仅为文件名</param>
        /// <returns>写入的记录数,-1无数据,-2生成数据出错,-3文件创建路径错误</returns>
        public int get_BillFile(byte ctype, string filetype, bool isLocal, 
            string path, string filepathname)
        {
            // Writes one header/index/data block per run of rows sharing a cBillNo, in table
            // order, and returns the row count; -1 means the query returned null, -3 a file or
            // directory problem, and -2 an exception while building or writing.
            DataTable t = null;

            // A table with zero rows is not treated as missing data: it produces an empty file and
            // a return value of 0.
            t = get_BaseDatas(filetype, isLocal);

            if (t == null)
            {
                return -1;
            }

            try
            {
                // An existing target file is deleted, and FileMode.Create below would truncate it
                // anyway. When the file does not exist, path is created if missing, so path is
                // expected to be the directory that filepathname lives in.
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
                else
                {
                    if (!Directory.Exists(path))
                    {
                        try
                        {
                            Directory.CreateDirectory(path);
                        }
                        catch (Exception exdir)
                        {
                            ClsFormInfo.LogError(exdir);
                            ClsFormInfo.LogInfo(path);
                            return -3;
                        }
                    }
                }
            }
            catch (Exception exfile)
            {
                ClsFormInfo.LogError(exfile);
                ClsFormInfo.LogInfo(filepathname);
                return -3;
            }
            // Encoding.Default is the system's ANSI code page on .NET Framework, so for multibyte
            // text the encoded byte counts written below can exceed the character counts.
            System.Text.Encoding s = System.Text.Encoding.Default;
            FileStream fs = new FileStream(filepathname, FileMode.Create);
            byte[] serdata;
            // Per-block buffers: a 1024-byte header, an index of 20-byte entries (409600 bytes
            // hold 20480 of them) and up to 819200 bytes of string data; all three are cleared
            // whenever a new bill starts.
            byte[] headerdata = new byte[1024];
            byte[] indexdata = new byte[409600];
            byte[] databuffer = new byte[819200];
            int headerlen = 0;
            int indexlen = 0;
            int datalen = 0;
            int ip = 0;
            int len1;
            int nposition;
            int nItemType = 0;
            int nNameLenPos, nSpecLenPos, nBillLenPos;
            int nNum;
            byte[] c;
            double famount = 0;
            double inprice = 0;
            string strTemp = string.Empty;
            string strBarCode = string.Empty;
            string strGoodsID = string.Empty;
            string strgoodsname = string.Empty;
            string strspec = string.Empty;
            string strunits = string.Empty;
            // tempLen caps the encoded goods name at 36 bytes unless ClsGlobal.defaultGoodsNameLen
            // is positive.
            int tempLen = 36;
            if (ClsGlobal.defaultGoodsNameLen > 0)
            {
                tempLen = ClsGlobal.defaultGoodsNameLen;
            }
            int nMaxIndex = 0;
            string BackBillNo = string.Empty;
            DataRow dr = null;
            bool writeSpace = false;
            bool isFirst = false;
            try
            {
                // The loop runs one step past the last row; that extra step (i == Count) forces
                // the pending block to be written and then breaks, so the last bill is written
                // too.
                for (int i = 0; i <= t.Rows.Count;i++)
                {
                    writeSpace = false;
                    isFirst = false;
                    if (i == t.Rows.Count)
                    {
                        writeSpace = true;
                    }
                    else
                    {
                        dr = t.Rows[i];
                        
                        strTemp = string.Empty;
                        if (dr["cBillNo"] != null)
                        {
                            strTemp = dr["cBillNo"].ToString();
                        }

                        // isFirst starts a new header whenever the bill number changes. writeSpace
                        // first flushes the previous block, but only once a bill has been seen.
                        // Rows of one bill must be adjacent: bill A, then B, then A again produces
                        // two separate blocks for A.
                        if (!BackBillNo.Equals(strTemp))
                        {
                            //写不同单据
                            isFirst = true;
                        }

                        if (!BackBillNo.Equals(strTemp) && BackBillNo.Length > 0)
                        {
                            //写到文件
                            writeSpace = true;
                        }
                    }

                    if (writeSpace)
                    {
                        //写不同单据
                        len1 = headerlen + indexlen + datalen;
                        //前面进行数据的填充
                        ip = 4;
                        // Header bytes 4–7 receive the full block length (header + index + data).
                        // Example: a 28-byte header, two entries (40 bytes) and 30 data bytes give
                        // 98, stored as 00 00 00 62.
                        serdata = BitConverter.GetBytes(len1);
                        headerdata[ip] = serdata[3];
                        headerdata[ip + 1] = serdata[2];
                        headerdata[ip + 2] = serdata[1];
                        headerdata[ip + 3] = serdata[0];

                        ip = 12;
                        // Header bytes 12–15 receive nMaxIndex, the number of records in this
                        // bill, in the same byte order.
                        serdata = BitConverter.GetBytes(nMaxIndex);
                        headerdata[ip] = serdata[3];
                        headerdata[ip + 1] = serdata[2];
                        headerdata[ip + 2] = serdata[1];
                        headerdata[ip + 3] = serdata[0];

                        // Index entries were written with offsets relative to the start of the
                        // data buffer; adding headerlen + indexlen turns them into offsets from
                        // the start of the block. Example: headerlen 28 and three entries
                        // (indexlen 60) turn a data offset of 15 into 103.
                        nNum = Convert.ToInt32(indexlen / 20);
                        len1 = headerlen + indexlen;
                        //整理数据索引
                        for (int j = 0; j < nNum; j++)
                        {
                            ip = j * 20;
                            serdata = BitConverter.GetBytes(indexdata[ip] * 256 * 256 * 256 + 
                                indexdata[ip + 1] * 256 * 256 + indexdata[ip + 2] * 256+indexdata[ip+3]+len1);
                            indexdata[ip] = serdata[3];
                            indexdata[ip + 1] = serdata[2];
                            indexdata[ip + 2] = serdata[1];
                            indexdata[ip + 3] = serdata[0];
                        }

                        // Header, index and data are written back to back, and consecutive bills
                        // follow each other in the file with no padding between blocks.
                        fs.Write(headerdata, 0, headerlen);
                        fs.Write(indexdata, 0, indexlen);
                        fs.Write(databuffer, 0, datalen);

                        if (i == t.Rows.Count)
                        {
                            break;
                        }
                    }

                    if (isFirst)
                    {
                        //处理新单据头
                        headerlen = 0;
                        indexlen = 0;
                        datalen = 0;
                        nMaxIndex = 0;
                        // Clearing the buffers keeps the previous bill's bytes out of positions
                        // this block skips or leaves unwritten, such as the reserved header bytes.
                        Array.Clear(headerdata, 0, headerdata.Length);
                        Array.Clear(indexdata, 0, indexdata.Length);
                        Array.Clear(databuffer, 0, databuffer.Length);
                        
                        BackBillNo = strTemp;

                        // Header layout: bytes 0–2 are 0x99; byte 3 is ctype; bytes 4–7 hold the
                        // block length and 8–9 the header length, both filled in later; 10–11 are
                        // zero; 12–15 hold the record count, set at flush; 16 is the item type 33;
                        // 17 is the encoded bill number length; 18–19 are zero; and the bill
                        // number bytes start at offset 20.
                        nItemType = 33;
                        nposition = headerlen;

                        //包头ID
                        headerdata[nposition] = 0x99;
                        nposition++;
                        headerdata[nposition] = 0x99;
                        nposition++;
                        headerdata[nposition] = 0x99;
                        nposition++;
                        //包类型
                        headerdata[nposition] = (byte)ctype;
                        nposition++;
                        //包长度,包头长度
                        nposition += 6;
                        headerdata[nposition] = 0;
                        nposition++;
                        headerdata[nposition] = 0;
                        nposition++;
                        //记录数
                        nposition += 4;
                        headerdata[nposition] = (byte)nItemType;
                        nposition++;
                        // Byte 17 first gets the character count and is overwritten with the
                        // encoded byte count once the bill number has been encoded.
                        headerdata[nposition] = (byte)strTemp.Length;
                        nBillLenPos = nposition;
                        nposition++;
                        headerdata[nposition] = 0;
                        nposition++;
                        headerdata[nposition] = 0;
                        nposition++;

                        if (strTemp.Length > 0)
                        {
                            c = s.GetBytes(strTemp);
                            for (int j = 0; j < c.Length; j++)
                            {
                                headerdata[nposition + j] = c[j];
                            }

                            nposition += c.Length;
                            headerdata[nBillLenPos] = (byte)c.Length;
                        }

                        // Pads with 0x90 up to the next multiple of 4 and always adds at least one
                        // byte, because a position already on a multiple of 4 gets four. Example:
                        // a 4-byte bill number ends at 24 and gets four pad bytes (headerlen 28);
                        // a 5-byte one ends at 25 and gets three, also giving 28.
                        for (int j = nposition % 4; j < 4; j++)
                        {
                            headerdata[nposition] = 0x90;
                            nposition++;
                        }

                        //保存头指针
                        headerlen = nposition;
                        // Header bytes 8–9 hold headerlen as a two-byte value with the high byte
                        // first; for example, 28 becomes 00 1C.
                        nposition = 8;
                        headerdata[nposition] = (byte)(headerlen / 256);
                        nposition++;
                        headerdata[nposition] = (byte)(headerlen % 256);
                        nposition++;
                    }
                    
                    // Per-row values are reset so that an empty column yields an empty field, not
                    // the previous row's text; dr is always a real row here because the extra
                    // final pass has already left the loop.
                    strBarCode = string.Empty;
                    strGoodsID = string.Empty;
                    famount = 0.0;
                    inprice = 0.0;
                    strgoodsname = string.Empty;
                    strspec = string.Empty;
                    strunits = string.Empty;

                    if (dr["cbarcode"] != null)
                    {
                        strBarCode = dr["cbarcode"].ToString();
                    }

                    if (dr["cgoodsID"] != null)
                    {
                        strGoodsID = dr["cgoodsID"].ToString();
                    }

                    // Quantity and in-price are stored as hundredths: 2.5 becomes 250.
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to even,
                    // and throws OverflowException beyond the Int32 range, which the catch below
                    // turns into -2.
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        famount = double.Parse(dr["famount"].ToString());
                        famount *= 100;
                    }

                    if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                    {
                        inprice = double.Parse(dr["finprice"].ToString());
                        inprice *= 100;
                    }

                    if (dr["cgoodsname"] != null)
                    {
                        strgoodsname = dr["cgoodsname"].ToString();
                    }

                    if (dr["cspec"] != null)
                    {
                        strspec = dr["cspec"].ToString();
                    }

                    if (dr["cunits"] != null)
                    {
                        strunits = dr["cunits"].ToString();
                    }

                    // Each 20-byte index entry holds: bytes 0–3 the data offset, 4–7 all 0xFF, 8
                    // the barcode length, 9 the goods ID length, 10 the name length, 11 the
                    // spec-plus-units length, 12–15 the in-price ×100 and 16–19 the quantity ×100.
                    // Multi-byte values are stored most significant byte first.
                    nposition = indexlen;

                    serdata = BitConverter.GetBytes(Convert.ToInt32(datalen));
                    indexdata[nposition] = serdata[3];
                    indexdata[nposition + 1] = serdata[2];
                    indexdata[nposition + 2] = serdata[1];
                    indexdata[nposition + 3] = serdata[0];
                    nposition += 4;
                    indexdata[nposition] = 0xFF;
                    nposition++;
                    indexdata[nposition] = 0xFF;
                    nposition++;
                    indexdata[nposition] = 0xFF;
                    nposition++;
                    indexdata[nposition] = 0xFF;
                    nposition++;
                    // Bytes 8 and 9 keep the string lengths in characters, while bytes 10 and 11
                    // are rewritten below with encoded byte counts.
                    indexdata[nposition] = (byte)strBarCode.Length;
                    nposition++;
                    indexdata[nposition] = (byte)strGoodsID.Length;
                    nposition++;
                    indexdata[nposition] = (byte)strgoodsname.Length;
                    nNameLenPos = nposition;
                    nposition++;
                    indexdata[nposition] = (byte)(strspec.Length + strunits.Length);
                    nSpecLenPos = nposition;
                    nposition++;

                    serdata = BitConverter.GetBytes(Convert.ToInt32(inprice));
                    indexdata[nposition] = serdata[3];
                    indexdata[nposition + 1] = serdata[2];
                    indexdata[nposition + 2] = serdata[1];
                    indexdata[nposition + 3] = serdata[0];
                    nposition += 4;

                    serdata = BitConverter.GetBytes(Convert.ToInt32(famount));
                    indexdata[nposition] = serdata[3];
                    indexdata[nposition + 1] = serdata[2];
                    indexdata[nposition + 2] = serdata[1];
                    indexdata[nposition + 3] = serdata[0];
                    nposition += 4;
                    indexlen += 20;

                    // A record's data is the barcode, goods ID, name and spec/units bytes,
                    // concatenated with no separator other than the tab between spec and units;
                    // the index lengths are what delimit them.
                    nposition = datalen;
                    if (strBarCode.Length > 0)
                    {
                        c = s.GetBytes(strBarCode);
                        for (int j = 0; j < c.Length; j++)
                        {
                            databuffer[nposition + j] = c[j];
                        }

                        nposition += c.Length;
                    }

                    if (strGoodsID.Length > 0)
                    {
                        c = s.GetBytes(strGoodsID);
                        for (int j = 0; j < c.Length; j++)
                        {
                            databuffer[nposition + j] = c[j];
                        }

                        nposition += c.Length;
                    }

                    if (strgoodsname.Length > 0)
                    {
                        c = s.GetBytes(strgoodsname);
                        // Names longer than tempLen bytes are cut to tempLen bytes, and byte 10
                        // records the cut length. Example: with tempLen 36, a 50-byte name stores
                        // 36 bytes and byte 10 reads 36.
                        if (c.Length > tempLen)
                        {
                            indexdata[nNameLenPos] = (byte)tempLen;
                            for (int j = 0; j < tempLen; j++)
                            {
                                databuffer[nposition + j] = c[j];
                            }

                            nposition += tempLen;
                        }
                        else
                        {
                            indexdata[nNameLenPos] = (byte)c.Length;
                            for (int j = 0; j < c.Length; j++)
                            {
                                databuffer[nposition + j] = c[j];
                            }

                            nposition += c.Length;
                        }
                    }

                    // Spec and units are joined by a single 0x09 byte, and byte 11 gets spec bytes
                    // + 1 + units bytes; for example, "500ml" and "box" give 9. When both are
                    // empty, nothing is written and byte 11 stays 0.
                    if (strspec.Length + strunits.Length > 0)
                    {
                        c = s.GetBytes(strspec);
                        for (int j = 0; j < c.Length; j++)
                        {
                            databuffer[nposition + j] = c[j];
                        }

                        nposition += c.Length;
                        nNum = c.Length;
                        databuffer[nposition] = 0x09;
                        nposition++;
                        nNum++;
                        c = s.GetBytes(strunits);
                        for (int j = 0; j < c.Length; j++)
                        {
                            databuffer[nposition + j] = c[j];
                        }

                        nposition += c.Length;
                        nNum += c.Length;
                        indexdata[nSpecLenPos] = (byte)nNum;
                    }
                    // datalen moves to the end of this record's strings, and nMaxIndex counts the
                    // record toward the header's record count.
                    datalen = nposition;
                    nMaxIndex++;
                }
                
                // The table's row count equals the number of index entries written across all
                // blocks.
                return t.Rows.Count;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -2;
            }
            finally
            {
                // The finally block flushes and closes the stream on every exit from the try
                // block, so after a -2 result the file keeps whatever blocks were written before
                // the exception.
                fs.Flush();
                fs.Close();
            }
        }

        /// <summary>
        /// 生成需要下载的非单据数据文件
        /// </summary>
        /// <param name="ctype">数据类型</param>
        /// <param name="filetype">数据文件类型：USERS,VENDOR,CUSTOMER</param>
        /// <param name="isLocal">是true表示本地数据</param>
        /// <param name="path">路径</param>
        /// <param name="filepathname">文件名称，如果不包含路径信息那么就应用path</param>
        /// <returns>写入的记录数</returns>
        public int get_BaseFile(byte ctype, string filetype, bool isLocal,string path, string filepathname)
        {
            // Defaults isUSBDownload to true, which leaves out the 4-byte length prefix before the
            // block.
            return get_BaseFile(ctype, filetype, isLocal, path, filepathname, true);
        }

        /// <summary>
        /// 生成需要下载的非单据数据文件增加时间码
        /// </summary>
        /// <param name="ctype"></param>
        /// <param name="filetype"></param>
        /// <param name="isLocal"></param>
        /// <param name="path"></param>
        /// <param name="filepathname"></param>
        /// <param name="isUSBDownload">是否U盘下载数据</param>
        /// <returns></returns>
        public int get_BaseFile(byte ctype, string filetype, bool isLocal,string path,
            string filepathname,bool isUSBDownload)
        {
            // Writes users, vendors, customers or storage locations as header/index/data blocks;
            // the return codes match get_BillFile: the row count, -1, -2 or -3.
            DataTable t = null;

            t = get_BaseDatas(filetype, isLocal);

            if (t == null)
            {
                return -1;
            }

            try
            {
                // Same file preparation as get_BillFile: an existing file is removed, or a missing
                // directory is created; any failure here returns -3.
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
                else
                {
                    if (!Directory.Exists(path))
                    {
                        try
                        {
                            Directory.CreateDirectory(path);
                        }
                        catch (Exception exdir)
                        {
                            ClsFormInfo.LogError(exdir);
                            ClsFormInfo.LogInfo(path);
                            return -3;
                        }
                    }
                }
            }
            catch (Exception exfile)
            {
                ClsFormInfo.LogError(exfile);
                ClsFormInfo.LogInfo(filepathname);
                return -3;
            }

            // Strings are encoded with the system default encoding, so the stored lengths are byte
            // counts of that encoding.
            System.Text.Encoding s = System.Text.Encoding.Default;
            FileStream fs = new FileStream(filepathname, FileMode.Create);
            byte[] serdata;
            byte[] headerdata = new byte[1024];
            // Index entries are 8 bytes here, so 51200 bytes hold 6400 of them; the data buffer
            // holds up to 1024000 bytes of strings.
            byte[] indexdata = new byte[51200];
            byte[] databuffer = new byte[1024000];
            int headerlen = 0;
            int indexlen = 0;
            int datalen = 0;
            int ip = 0;
            int len1, t1;
            int nposition;
            int nNum;
            byte[] c;
            string strcode = string.Empty;
            string strTemp = string.Empty;
            string strGoodsInfo = string.Empty;
            int nCurRow = 0;
            int nMaxIndex = 0;
            string BackBillNo = string.Empty;
            string strUserName = string.Empty;
            DataRow dr = null;
            bool writeSpace = false;
            bool isFirst = false;
            try
            {
                for (int i = 0; i <= t.Rows.Count; i++)
                {
                    writeSpace = false;
                    isFirst = false;
                    if (i == t.Rows.Count)
                    {
                        writeSpace = true;
                    }
                    else
                    {
                        dr = t.Rows[i];
                        // strTemp is the same constant for every row, so only the first row
                        // differs from the empty BackBillNo and starts a header; no later row
                        // triggers a flush, and the whole table is written as a single block on
                        // the final pass.
                        strTemp = "TESTTEST";

                        if (!BackBillNo.Equals(strTemp))
                        {
                            //写不同单据
                            isFirst = true;
                        }

                        if (!BackBillNo.Equals(strTemp) && BackBillNo.Length > 0)
                        {
                            writeSpace = true;
                        }
                    }

                    if (writeSpace)
                    {
                        //写不同单据
                        if (!isUSBDownload)
                        {
                            // When isUSBDownload is false, the block is preceded by its total
                            // length as 4 bytes, most significant first, written straight to the
                            // stream. Example: an 8-byte header, 10 entries (80 bytes) and 400
                            // data bytes give 488, written as 00 00 01 E8.
                            len1 = headerlen + indexlen + datalen;
                            serdata = BitConverter.GetBytes(len1);
                            for (int j = 3; j >= 0; j--)
                            {
                                fs.WriteByte(serdata[j]);
                            }
                        }
                        //前面进行数据的填充
                        ip = 4;
                        // Bytes 4–7 of the 8-byte header get the record count.
                        serdata = BitConverter.GetBytes(nMaxIndex);
                        headerdata[ip] = serdata[3];
                        headerdata[ip + 1] = serdata[2];
                        headerdata[ip + 2] = serdata[1];
                        headerdata[ip + 3] = serdata[0];
                        ip += 4;

                        // Rebases each 8-byte entry's data offset by headerlen + indexlen; for
                        // example, with headerlen 8 and two entries (16 bytes), a data offset of
                        // 10 becomes 34.
                        nNum = Convert.ToInt32(indexlen / 8);
                        t1 = headerlen + indexlen;
                        //整理数据索引
                        for (int j = 0; j < nNum; j++)
                        {
                            ip = j * 8;
                            len1 = indexdata[ip] * 256 * 256 * 256 + indexdata[ip + 1] * 256 * 256 +
                                indexdata[ip + 2] * 256 + indexdata[ip + 3];
                            len1 += t1;
                            serdata = BitConverter.GetBytes(len1);
                            indexdata[ip] = serdata[3];
                            indexdata[ip + 1] = serdata[2];
                            indexdata[ip + 2] = serdata[1];
                            indexdata[ip + 3] = serdata[0];
                        }

                        // Header, index and data follow each other directly after the optional
                        // length prefix.
                        fs.Write(headerdata, 0, headerlen);
                        fs.Write(indexdata, 0, indexlen);
                        fs.Write(databuffer, 0, datalen);

                        if (i == t.Rows.Count)
                        {
                            break;
                        }
                        else
                        {
                            // After a block that is not the last, zero bytes are written until the
                            // block length reaches the next multiple of 4096. A 5000-byte block
                            // gets 3192 zero bytes, and a block that is already an exact multiple
                            // gets a full 4096.
                            len1 = headerlen + indexlen + datalen;
                            t1 = len1 % 4096;
                            for (int j = 0; j < 4096 - t1; j++)
                            {
                                fs.WriteByte((byte)0);
                            }
                        }
                    }

                    if (isFirst)
                    {
                        //处理新单据头
                        headerlen = 0;
                        indexlen = 0;
                        datalen = 0;
                        nMaxIndex = 0;
                        Array.Clear(headerdata, 0, headerdata.Length);
                        Array.Clear(indexdata, 0, indexdata.Length);
                        Array.Clear(databuffer, 0, databuffer.Length);

                        BackBillNo = strTemp;

                        headerlen = 0;
                        // The header is 8 bytes: 0x99 three times, ctype, then four bytes for the
                        // record count, which are written at flush.
                        headerdata[headerlen] = 0x99;
                        headerlen++;
                        headerdata[headerlen] = 0x99;
                        headerlen++;
                        headerdata[headerlen] = 0x99;
                        headerlen++;
                        //包类型
                        headerdata[headerlen] = (byte)ctype;
                        headerlen++;
                        //记录数
                        headerlen += 4;
                        nposition = headerlen;

                    }

                    strcode = string.Empty;
                    strGoodsInfo = string.Empty;
                    strUserName = string.Empty;
                    // filetype picks the columns for the three fields. USERS puts cusername in
                    // strUserName, cuserID in strcode and cuserpassword in strGoodsInfo. VENDOR,
                    // CUSTOMER and STOCK put their ID in strcode, their name in strGoodsInfo and
                    // czjf in strUserName. Any other filetype leaves all three empty, giving
                    // entries with zero lengths and no data.
                    if (filetype.Equals("USERS"))
                    {
                        if (dr["cusername"] != null)
                        {
                            strUserName = dr["cusername"].ToString();
                        }

                        if (dr["cuserID"] != null)
                        {
                            strcode = dr["cuserID"].ToString();
                        }

                        if (dr["cuserpassword"] != null)
                        {
                            strGoodsInfo = dr["cuserpassword"].ToString();
                        }
                    }
                    else if (filetype.Equals("VENDOR"))
                    {
                        if (dr["cvendorID"] != null)
                        {
                            strcode = dr["cvendorID"].ToString();
                        }

                        if (dr["cvendorname"] != null)
                        {
                            strGoodsInfo = dr["cvendorname"].ToString();
                        }

                        if (dr["czjf"] != null)
                        {
                            strUserName = dr["czjf"].ToString();
                        }
                    }
                    else if (filetype.Equals("CUSTOMER"))
                    {
                        if (dr["ccustomerID"] != null)
                        {
                            strcode = dr["ccustomerID"].ToString();
                        }

                        if (dr["ccustomername"] != null)
                        {
                            strGoodsInfo = dr["ccustomername"].ToString();
                        }

                        if (dr["czjf"] != null)
                        {
                            strUserName = dr["czjf"].ToString();
                        }
                    }
                    else if (filetype.Equals("STOCK"))
                    {
                        if (dr["cstorageID"] != null)
                        {
                            strcode = dr["cstorageID"].ToString();
                        }

                        if (dr["cstoragename"] != null)
                        {
                            strGoodsInfo = dr["cstoragename"].ToString();
                        }

                        if (dr["czjf"] != null)
                        {
                            strUserName = dr["czjf"].ToString();
                        }
                    }
                    //一般明细
                    nposition = indexlen;
                    // Each 8-byte index entry holds: bytes 0–3 the data offset, 4 ctype, 5 the
                    // strUserName length, 6 the strcode length and 7 the strGoodsInfo length.
                    // Bytes 5 and 7 are rewritten with encoded byte counts when their data is
                    // written, while byte 6 keeps the character count.
                    nCurRow = Convert.ToInt32(datalen);
                    serdata = BitConverter.GetBytes(nCurRow);
                    indexdata[nposition] = serdata[3];
                    indexdata[nposition + 1] = serdata[2];
                    indexdata[nposition + 2] = serdata[1];
                    indexdata[nposition + 3] = serdata[0];
                    nposition += 4;
                    // Byte 4 repeats ctype in every entry, so each entry carries its type without
                    // reference to the header.
                    indexdata[nposition] = (byte)ctype;
                    nposition++;
                    indexdata[nposition] = (byte)strUserName.Length;
                    t1 = nposition;
                    nposition++;
                    indexdata[nposition] = (byte)strcode.Length;
                    nposition++;
                    indexdata[nposition] = (byte)strGoodsInfo.Length;
                    nNum = nposition;
                    nposition++;
                    indexlen += 8;

                    nposition = datalen;
                    // strUserName and strcode are written together, in that order, and only when
                    // strcode is non-empty; strGoodsInfo follows. A row with an empty code
                    // contributes only its strGoodsInfo bytes.
                    if (strcode.Length > 0)
                    {
                        c = s.GetBytes(strUserName);
                        for (int j = 0; j < c.Length; j++)
                        {
                            databuffer[nposition + j] = c[j];
                        }

                        nposition += c.Length;
                        // No separators or terminators are written between the fields, so the
                        // lengths in bytes 5–7 are what delimit them.
                        indexdata[t1] = (byte)c.Length;
                        c = s.GetBytes(strcode);
                        for (int j = 0; j < c.Length; j++)
                        {
                            databuffer[nposition + j] = c[j];
                        }

                        nposition += c.Length;
                    }

                    if (strGoodsInfo.Length > 0)
                    {
                        c = s.GetBytes(strGoodsInfo);
                        for (int j = 0; j < c.Length; j++)
                        {
                            databuffer[nposition + j] = c[j];
                        }

                        nposition += c.Length;
                        indexdata[nNum] = (byte)c.Length;
                    }
                    // datalen moves past this row's strings, and nMaxIndex feeds the record count
                    // written into the header at flush.
                    datalen = nposition;
                    nMaxIndex++;
                }
                // On success, returns the table's row count.
                return t.Rows.Count;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -2;
            }
            finally
            {
                fs.Flush();
                fs.Close();
            }
        }

        /// <summary>
        /// 生成需要下载的商品数据文件
        /// </summary>
        /// <param name="isLocal">是否本地数据</param>
        /// <param name="filepathname">全路径文件名</param>
        /// <param name="filePathNameIndex">索引文件名</param>
        /// <param name="shopcode">上传商品按照分店属性过滤</param>
        /// <returns>返回记录数，-1表示无数据，-2表示写文件出错</returns>
        public int getGoodsFileIndex4(bool isLocal, string filepathname, string filePathNameIndex,string shopcode)
        {
            // Builds the goods data file as variable-length records in 4096-byte pages, then a
            // second file that indexes those records by goods ID. Returns the table's row count,
            // -1 when the query returns null, or -2 when writing either file fails.
            DataTable infotable = null;
            #region 处理数据

            // ClsGlobal.defaultCustomer selects the remote source: one configured value reads plan
            // data from another control class, another applies the shopcode filter, and every
            // other value uses getDBGoodsinfoData. Local reads are the same in all three cases.
            if (ClsGlobal.defaultCustomer.Equals("RENSATRA"))
            {
                if (isLocal)
                {
                    infotable = base.getGoodsinfoData(string.Empty,string.Empty,string.Empty);
                }
                else
                {
                    infotable = ClsRENSATRADataQueryControl.get_PlanData();
                }
            }
            else if (ClsGlobal.defaultCustomer.Equals("SOLDAZO"))
            {
                if (isLocal)
                {
                    infotable = base.getGoodsinfoData(string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    infotable = base.getSoldaZoGoodsinfoData(string.Empty, string.Empty, string.Empty, shopcode);
                }
            }
            else
            {
                if (isLocal)
                {
                    infotable = base.getGoodsinfoData(string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    infotable = base.getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
                }
            }
            #endregion

            if (infotable == null)
            {
                return -1;
            }

            try
            {
                // A failure to delete an existing file is ignored here; FileMode.Create below then
                // truncates the file or fails on its own.
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch
            {

            }

            FileStream fs = new FileStream(filepathname, FileMode.Create);
            // isIndex is always true, so the index list is always collected and the index file
            // always written.
            bool isIndex = true;
            FileStream indexfs = null;
            List<GoodsIndex> indexlist = null;

            // The old index file is removed before any data is written, so a failure later leaves
            // no stale index beside a new data file.
            if (isIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                    {
                        File.Delete(filePathNameIndex);
                    }
                }
                catch
                {

                }

                indexlist = new List<GoodsIndex>();
            }
            
            GoodsIndex gsInfo;
            int len1, len2, zo, tp, nItemType, nIndex, nCount, pdpos, rmpos, nItemCount;
            int bm2;
            double stockqty = 0;
            double inprice1 = 0;
            double outprice = 0;
            double outprice2 = 0;
            byte[] c;
            byte[] packdata = new byte[1024];
            string strBillNo = string.Empty;
            string strBarCode = string.Empty;
            string strgoodsname = string.Empty;
            string strspec = string.Empty;
            string strunit = string.Empty;
            string strProductDate = string.Empty;
            string strRemark = string.Empty;
            string backGoodsName = string.Empty;
            string backBarCode = string.Empty;
            int nbarLen = 0;
            int nblen = 0;
            int nNum = 0;
            int ncurPos = 0;
            int nMaxPos = 0;
            // Name cap: 36 bytes by default, ClsGlobal.defaultGoodsNameLen when positive, and 60
            // whenever a specific local-language encoding is configured.
            int tempLen = 36;
            string strdate = string.Empty;
            string strbatch = string.Empty;
            if (ClsGlobal.defaultGoodsNameLen > 0)
            {
                tempLen = ClsGlobal.defaultGoodsNameLen;
            }
            // Strings use Encoding.Default unless ClsGlobal.defaultLocalLanguage names another
            // encoding, or languagetype 2 selects GBK; the same encoding also encodes the goods
            // IDs in the index file, so both files agree.
            Encoding en = Encoding.Default;
            if (!ClsGlobal.defaultLocalLanguage.Equals("default"))
            {
                tempLen = 60;
                en = Encoding.GetEncoding(ClsGlobal.defaultLocalLanguage);
            }
            else
            {
                if (ClsGlobal.languagetype == 2)
                {
                    en = Encoding.GetEncoding("GBK");
                }
            }

            try
            {
                foreach (DataRow dr in infotable.Rows)
                {
                    nItemType = 0;
                    strBarCode = string.Empty;
                    strBillNo = string.Empty;
                    strgoodsname = string.Empty;
                    strspec = string.Empty;
                    strunit = string.Empty;
                    strbatch = string.Empty;
                    strProductDate = string.Empty;
                    strdate = string.Empty;
                    strRemark = string.Empty;
                    // packdata is reused for every record and cleared first, because the length
                    // bytes of absent fields must read 0.
                    Array.Clear(packdata, 0, packdata.Length);
                    inprice1 = 0.0;
                    outprice = 0.0;
                    outprice2 = 0.0;
                    // Remote values are trimmed and local ones kept as read; the != null test also
                    // passes for DBNull, which becomes an empty string.
                    if (dr["cbarcode"] != null)
                    {
                        strBarCode = dr["cbarcode"].ToString();
                        if (!isLocal)
                        {
                            strBarCode = strBarCode.Trim();
                        }
                    }

                    if (dr["cgoodsID"] != null)
                    {
                        strBillNo = dr["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            strBillNo = strBillNo.Trim();
                        }
                    }

                    if (dr["cbatch"] != null)
                    {
                        strbatch = dr["cbatch"].ToString();
                        if (!isLocal)
                        {
                            strbatch = strbatch.Trim();
                        }
                    }

                    if (dr["cgoodsname"] != null)
                    {
                        strgoodsname = dr["cgoodsname"].ToString();
                        if (!isLocal)
                        {
                            strgoodsname = strgoodsname.Trim();
                        }
                    }

                    if (dr["cspec"] != null)
                    {
                        strspec = dr["cspec"].ToString();
                        if (!isLocal)
                        {
                            strspec = strspec.Trim();
                        }
                    }

                    if (dr["cunits"] != null)
                    {
                        strunit = dr["cunits"].ToString();
                        if (!isLocal)
                        {
                            strunit = strunit.Trim();
                        }
                    }

                    if (dr["cProductDate"] != null)
                    {
                        strProductDate = dr["cProductDate"].ToString();
                        if (!isLocal)
                        {
                            strProductDate = strProductDate.Trim();
                        }
                    }

                    if (dr["cExpireDate"] != null)
                    {
                        strdate = dr["cExpireDate"].ToString();
                        if (!isLocal)
                        {
                            strdate = strdate.Trim();
                        }
                    }

                    if (dr["cremark"] != null)
                    {
                        strRemark = dr["cremark"].ToString();
                        if (!isLocal)
                        {
                            strRemark = strRemark.Trim();
                        }
                    }

                    stockqty = 0.0;
                    // nIndex becomes 0x80 and supplies the high bit of the record's first byte,
                    // whose low bits carry the goods ID length.
                    nIndex = 1;
                    nIndex *= 0x80;
                    // Quantities are scaled to integers: ×100 when ClsGlobal.defaultNumberDownQty
                    // is 0 or less, otherwise ×10^n. Example: 3.5 becomes 3500 with n = 3 and 350
                    // with n = 0.
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        stockqty = double.Parse(dr["famount"].ToString());
                        if (ClsGlobal.defaultNumberDownQty <= 0)
                        {
                            stockqty *= 100;
                        }
                        else
                        {
                            stockqty *= Math.Pow(10, ClsGlobal.defaultNumberDownQty);
                        }
                    }

                    // In-price is included only when ClsGlobal.defaultShowInprice is set and
                    // otherwise stays 0; all prices scale by ClsGlobal.defaultNumberDownPrice the
                    // same way, so 12.34 at the default ×100 becomes 1234.
                    if (ClsGlobal.defaultShowInprice)
                    {
                        if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                        {
                            inprice1 = double.Parse(dr["finprice"].ToString());

                            if (ClsGlobal.defaultNumberDownPrice <= 0)
                            {
                                inprice1 *= 100;
                            }
                            else
                            {
                                inprice1 *= Math.Pow(10, ClsGlobal.defaultNumberDownPrice);
                            }
                        }
                    }

                    // For one configured customer value, the in-price gets an extra ×100 after the
                    // normal scaling, so 1.5 becomes 15000 at the default setting.
                    if (ClsGlobal.defaultCustomer.Equals("SYVOTEC"))
                    {
                        inprice1 *= 100;
                    }

                    if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
                    {
                        outprice = double.Parse(dr["foutprice_1"].ToString());
                        if (ClsGlobal.defaultNumberDownPrice <= 0)
                        {
                            outprice *= 100;
                        }
                        else
                        {
                            outprice *= Math.Pow(10, ClsGlobal.defaultNumberDownPrice);
                        }
                    }

                    if (dr["foutprice_2"] != null && dr["foutprice_2"].ToString().Length > 0)
                    {
                        outprice2 = double.Parse(dr["foutprice_2"].ToString());
                        if (ClsGlobal.defaultNumberDownPrice <= 0)
                        {
                            outprice2 *= 100;
                        }
                        else
                        {
                            outprice2 *= Math.Pow(10, ClsGlobal.defaultNumberDownPrice);
                        }
                    }

                    // A record is emitted only when the barcode or goods ID differs from the
                    // previous row's. Consecutive rows for the same pair, such as several batches,
                    // collapse into the first row, and only that row's quantity is stored. Nothing
                    // is sorted here, so only adjacent duplicates merge.
                    if (!strBarCode.Equals(backBarCode) || !strBillNo.Equals(backGoodsName))
                    {
                        // The fixed part of a record is 28 bytes. Byte 0 is 0x80 combined with the
                        // goods ID length. Bytes 1–6 hold the barcode, name, spec, unit,
                        // production date and remark lengths, and byte 7 is zero. Then come 4-byte
                        // values at 8 (offset of this barcode's first record), 12 (in-price), 16
                        // (out-price), 20 (second out-price) and 24 (quantity).
                        packdata[nItemType] = (byte)nIndex;
                        bm2 = nItemType;
                        packdata[nItemType] ^= (byte)strBillNo.Length;
                        nItemType++;
                        packdata[nItemType] = (byte)strBarCode.Length;
                        zo = nItemType;
                        nItemType++;
                        packdata[nItemType] = (byte)strgoodsname.Length;
                        len1 = nItemType;
                        nItemType++;

                        packdata[nItemType] = (byte)strspec.Length;
                        len2 = nItemType;
                        nItemType++;

                        packdata[nItemType] = (byte)strunit.Length;
                        tp = nItemType;
                        nItemType++;

                        packdata[nItemType] = (byte)strProductDate.Length;
                        pdpos = nItemType;
                        nItemType++;

                        packdata[nItemType] = (byte)strRemark.Length;
                        rmpos = nItemType;
                        nItemType++;

                        packdata[nItemType] = 0;
                        nItemType++;

                        // nbarLen is the file offset of the first record carrying the current
                        // barcode. It is renewed only when the barcode changes, so adjacent
                        // records that share a barcode but differ in goods ID all point back to
                        // the first one.
                        if (!strBarCode.Equals(backBarCode))
                        {
                            backBarCode = strBarCode;
                            nbarLen = ncurPos;
                        }

                        // The back-pointer is written before the record's own position is final;
                        // the page-overflow branch below patches it if the record moves to a new
                        // page.
                        c = BitConverter.GetBytes(Convert.ToInt32(nbarLen));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        c = BitConverter.GetBytes(Convert.ToInt32(inprice1));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        c = BitConverter.GetBytes(Convert.ToInt32(outprice));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        c = BitConverter.GetBytes(Convert.ToInt32(outprice2));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        c = BitConverter.GetBytes(Convert.ToInt32(stockqty));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        // Each present string is appended with a 0 terminator, and its length byte
                        // becomes encoded length + 1, counting that terminator; absent strings
                        // keep a length byte of 0 and take no space. Example: a 4-byte barcode
                        // gives length byte 5 and occupies five bytes.
                        if (strBarCode.Length > 0)
                        {
                            c = en.GetBytes(strBarCode);
                            packdata[zo] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }
                        
                        if (strBillNo.Length > 0)
                        {
                            c = en.GetBytes(strBillNo);
                            // Byte 0 is rebuilt as 0x80 XOR (encoded goods ID length + 1); for
                            // lengths below 127 this is the same as setting the high bit, so a
                            // 4-byte ID gives 0x85.
                            packdata[bm2] = (byte)(nIndex);
                            packdata[bm2] ^= (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                            // nblen keeps the encoded goods ID length for the index list; a record
                            // without a goods ID is not indexed.
                            nblen = c.Length;
                        }
                        else
                        {
                            nblen = 0;
                        }

                        if (strgoodsname.Length > 0)
                        {
                            c = en.GetBytes(strgoodsname);
                            // Names over tempLen bytes are cut to tempLen bytes before the
                            // terminator, so the name length byte is at most tempLen + 1.
                            if (c.Length > tempLen)
                            {
                                packdata[len1] = (byte)(tempLen + 1);
                                for (int i = 0; i < tempLen; i++)
                                {
                                    packdata[nItemType + i] = c[i];
                                }

                                nItemType += tempLen;
                            }
                            else
                            {
                                packdata[len1] = (byte)(c.Length + 1);
                                for (int i = 0; i < c.Length; i++)
                                {
                                    packdata[nItemType + i] = c[i];
                                }

                                nItemType += c.Length;
                            }

                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        // Spec, unit, production date and remark follow the name in this fixed
                        // order, each with its own terminator, so a reader walks them using the
                        // length bytes 3–6.
                        if (strspec.Length > 0)
                        {
                            c = en.GetBytes(strspec);
                            packdata[len2] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        if (strunit.Length > 0)
                        {
                            c = en.GetBytes(strunit);
                            packdata[tp] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }
                        
                        if (strProductDate.Length > 0)
                        {
                            c = en.GetBytes(strProductDate);
                            packdata[pdpos] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        if (strRemark.Length > 0)
                        {
                            c = en.GetBytes(strRemark);
                            packdata[rmpos] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        //写数据
                        backGoodsName = strBillNo;
                        // Remembering the pair just written is what lets the next row detect an
                        // adjacent duplicate.
                        backBarCode = strBarCode;

                        // Records never cross a 4096-byte page: nNum counts the bytes used in the
                        // current page, and when a record would overflow it, the rest of the page
                        // is zero-filled and the record starts the next page. Example: nNum 4050
                        // and a 60-byte record give 46 zero bytes, the record at the next page
                        // start, and nNum 60.
                        if (nNum + nItemType > 4096)
                        {
                            // If this record was the first for its barcode, nbarLen still holds
                            // its old position; it is moved to the new page start, and record
                            // bytes 8–11 are patched before writing.
                            if (nbarLen == ncurPos)
                            {
                                nbarLen = (nMaxPos + 1) * 4096;
                                c = BitConverter.GetBytes(Convert.ToInt32(nbarLen));
                                packdata[8] = c[3];
                                packdata[9] = c[2];
                                packdata[10] = c[1];
                                packdata[11] = c[0];
                            }

                            for (int i = 0; i < 4096 - nNum; i++)
                            {
                                fs.WriteByte((byte)0);
                            }

                            fs.Write(packdata, 0, nItemType);
                            nNum = nItemType;
                            nMaxPos++;
                            // ncurPos is the absolute file offset of the record being written, so
                            // it is set to the page start before the index entry is taken and is
                            // then advanced past the record.
                            ncurPos = nMaxPos * 4096;

                            if (isIndex && nblen > 0)
                            {
                                gsInfo = new GoodsIndex(strBillNo, nblen, ncurPos);
                                indexlist.Add(gsInfo);
                            }
                            ncurPos += nItemType;
                        }
                        else
                        {
                            // In the normal case, the index entry takes the current offset before
                            // the record is written, and nNum and ncurPos both advance by the
                            // record size.
                            if (isIndex && nblen > 0)
                            {
                                gsInfo = new GoodsIndex(strBillNo, nblen, ncurPos);
                                indexlist.Add(gsInfo);
                            }
                            
                            fs.Write(packdata, 0, nItemType);
                            nNum += nItemType;
                            ncurPos += nItemType;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while writing the data file returns -2 before the index file is
                // created.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "Ð´ÎÄ¼þ³ö´í£¡", ex.Message,ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                fs.Flush();
                fs.Close();
            }

            // The index file is written only after the data file has been closed, using the
            // offsets collected above.
            if (isIndex)
            {
                indexfs = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);

                // InexComparer sorts by encoded ID length, then by string comparison, which makes
                // equal goods IDs adjacent so they can be grouped into one entry.
                indexlist.Sort(0, indexlist.Count, new InexComparer());

                string strtemp = string.Empty;
                nMaxPos = 0;
                nNum = 0;
                nIndex = 0;
                nCount = 0;
                nItemCount = 1;

                try
                {
                    // As in get_BillFile, the extra pass at i == Count flushes the last group;
                    // strBillNo keeps the final entry's ID on that pass.
                    for (int i = 0; i <= indexlist.Count; i++)
                    {
                        if (i < indexlist.Count)
                        {
                            strBillNo = indexlist[i].strGoodsNum;
                        }

                        // A group is written when the ID changes or at the end; nIndex > 0 keeps
                        // anything from being written before the first group exists. Groups are
                        // packed into 4096-byte pages the same way as data records.
                        if (i == indexlist.Count || (!strBillNo.Equals(strtemp) && strtemp.Length > 0))
                        {
                            if (nIndex > 0)
                            {
                                if (nNum + nIndex > 4096)
                                {
                                    for (int j = 0; j < 4096 - nNum; j++)
                                    {
                                        indexfs.WriteByte((byte)0);
                                    }

                                    indexfs.Write(packdata, 0, nIndex);
                                    nNum = nIndex;
                                    nMaxPos++;
                                }
                                else
                                {
                                    indexfs.Write(packdata, 0, nIndex);
                                    nNum += nIndex;
                                }
                            }
                            if (i == indexlist.Count)
                            {
                                break;
                            }
                        }

                        // A repeated goods ID appends another 4-byte offset, most significant byte
                        // first, and updates the count in byte 1.
                        if (strBillNo.Equals(strtemp))
                        {
                            packdata[nItemCount] = (byte)(nCount + 1);
                            c = BitConverter.GetBytes(Convert.ToInt32(indexlist[i].nIndex));
                            packdata[nIndex] = c[3];
                            packdata[nIndex + 1] = c[2];
                            packdata[nIndex + 2] = c[1];
                            packdata[nIndex + 3] = c[0];
                            nIndex += 4;
                            nCount++;
                        }
                        else
                        {
                            // A new group entry: byte 0 is 0xC0 XOR (ID bytes + 1), byte 1 is the
                            // number of offsets, then come the ID bytes, a 0 terminator and the
                            // offsets. Example: ID "A1" found at 0 and at 4096 gives C3 02 41 31
                            // 00 00 00 00 00 00 00 10 00, 13 bytes.
                            nIndex = 0;
                            nCount = 0;
                            Array.Clear(packdata, 0, packdata.Length);
                            packdata[nIndex] = (byte)0xc0;
                            nItemType = nIndex;
                            packdata[nIndex] ^= (byte)strBillNo.Length;
                            nIndex++;
                            packdata[nIndex] = (byte)1;
                            nItemCount = nIndex;
                            nIndex++;
                            c = en.GetBytes(strBillNo);
                            packdata[nItemType] = (byte)0xc0;
                            packdata[nItemType] ^= (byte)(c.Length + 1);
                            for (int j = 0; j < c.Length; j++)
                            {
                                packdata[nIndex + j] = c[j];
                            }
                            nIndex += c.Length;
                            packdata[nIndex] = (byte)(0);
                            nIndex++;
                            c = BitConverter.GetBytes(Convert.ToInt32(indexlist[i].nIndex));
                            packdata[nIndex] = c[3];
                            packdata[nIndex + 1] = c[2];
                            packdata[nIndex + 2] = c[1];
                            packdata[nIndex + 3] = c[0];
                            nIndex += 4;
                            nCount++;
                            strtemp = strBillNo;
                        }
                    }

                    // Both files are done; the result is the number of table rows, including rows
                    // merged as adjacent duplicates.
                    return infotable.Rows.Count;
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "Ð´ÎÄ¼þ³ö´í£¡", ex.Message,ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    indexfs.Flush();
                    indexfs.Close();
                }
            }

            return infotable.Rows.Count;
        }

        /// <summary>
        /// 生成X7需要下载的商品数据文件
        /// </summary>
        /// <param name="isLocal">是否本地数据</param>
        /// <param name="filepathname">全路径文件名</param>
        /// <param name="filePathNameIndex">索引文件名</param>
        /// <param name="filepathnameLot">批次文件名</param>
        /// <param name="shopcode">上传商品按照分店属性过滤</param>
        /// <returns>返回记录数，-1表示无数据，-2表示写文件出错</returns>
        public int getGoodsFileIndexX7StandardLOT(bool isLocal, string filepathname, string filePathNameIndex,
            string filepathnameLot, string shopcode)
        {
            // Builds the same paged goods file and goods-ID index as getGoodsFileIndex4, plus a
            // third file of batch entries. Each record here carries a sequence number that the lot
            // file refers back to.
            DataTable infotable = null;
            
            // The source is always getGoodsinfoData locally or getDBGoodsinfoData remotely, with
            // no filters.
            if (isLocal)
            {
                infotable = base.getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                infotable = base.getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }

            if (infotable == null)
            {
                return -1;
            }

            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch
            {

            }
            FileStream fs = new FileStream(filepathname, FileMode.Create);

            bool isIndex = true;
            bool isLot = true;
            FileStream indexfs = null;
            FileStream lotfs = null;
            List<GoodsIndex> indexlist = null;
            GoodsIndex gsInfo;
            List<GoodsLot> lotlist = null;
            GoodsLot gsLotInfo;

            if (isIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                    {
                        File.Delete(filePathNameIndex);
                    }
                }
                catch
                {

                }

                indexlist = new List<GoodsIndex>();
            }

            // The old lot file is removed up front, like the other two, ignoring any failure.
            if (isLot)
            {
                try
                {
                    if (File.Exists(filepathnameLot))
                    {
                        File.Delete(filepathnameLot);
                    }
                }
                catch
                {

                }

                lotlist = new List<GoodsLot>();
            }
            
            int len1, len2, zo, tp, nItemType, nIndex, nblen, rmpos;
            int nCount = 0;
            int bm2, lotyyww;
            // nextnewPos plays the role nNum has in getGoodsFileIndex4: the number of bytes used
            // in the current 4096-byte page.
            int nextnewPos = 0;
            
            double stockqty = 0;
            double inprice1 = 0;
            double outprice = 0;
            double outprice2 = 0;
            byte[] c;
            byte[] packdata = new byte[1024];
            string strBillNo = string.Empty;
            string strBarCode = string.Empty;
            string strgoodsname = string.Empty;
            string strspec = string.Empty;
            string strunit = string.Empty;
            string strProductDate = string.Empty;
            string strRemark = string.Empty;
            string backGoodsName = string.Empty;
            string backBarCode = string.Empty;
            int nbarLen = 0;
            int ncurPos = 0;
            int nMaxPos = 0;
            int tempLen = 36;
            string strdate = string.Empty;
            string strbatch = string.Empty;
            string backLotNo = string.Empty;
            if (ClsGlobal.defaultGoodsNameLen > 0)
            {
                tempLen = ClsGlobal.defaultGoodsNameLen;
            }
            Encoding en = Encoding.Default;
            if (!ClsGlobal.defaultLocalLanguage.Equals("default"))
            {
                tempLen = 60;
                en = Encoding.GetEncoding(ClsGlobal.defaultLocalLanguage);
            }
            else
            {
                if (ClsGlobal.languagetype == 2)
                {
                    en = Encoding.GetEncoding("GBK");
                }
            }

            try
            {
                foreach (DataRow dr in infotable.Rows)
                {
                    nItemType = 0;
                    strBarCode = string.Empty;
                    strBillNo = string.Empty;
                    strgoodsname = string.Empty;
                    strspec = string.Empty;
                    strunit = string.Empty;
                    strbatch = string.Empty;
                    strProductDate = string.Empty;
                    strdate = string.Empty;
                    strRemark = string.Empty;
                    Array.Clear(packdata, 0, packdata.Length);
                    inprice1 = 0.0;
                    outprice = 0.0;
                    outprice2 = 0.0;
                    if (dr["cbarcode"] != null)
                    {
                        strBarCode = dr["cbarcode"].ToString();
                        if (!isLocal)
                        {
                            strBarCode = strBarCode.Trim();
                        }
                    }

                    if (dr["cgoodsID"] != null)
                    {
                        strBillNo = dr["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            strBillNo = strBillNo.Trim();
                        }
                    }

                    if (dr["cbatch"] != null)
                    {
                        strbatch = dr["cbatch"].ToString();
                        if (!isLocal)
                        {
                            strbatch = strbatch.Trim();
                        }
                    }

                    if (dr["cgoodsname"] != null)
                    {
                        strgoodsname = dr["cgoodsname"].ToString();
                        if (!isLocal)
                        {
                            strgoodsname = strgoodsname.Trim();
                        }
                    }

                    if (dr["cspec"] != null)
                    {
                        strspec = dr["cspec"].ToString();
                        if (!isLocal)
                        {
                            strspec = strspec.Trim();
                        }
                    }

                    if (dr["cunits"] != null)
                    {
                        strunit = dr["cunits"].ToString();
                        if (!isLocal)
                        {
                            strunit = strunit.Trim();
                        }
                    }

                    if (dr["cProductDate"] != null)
                    {
                        strProductDate = dr["cProductDate"].ToString();
                        if (!isLocal)
                        {
                            strProductDate = strProductDate.Trim();
                        }
                    }

                    if (dr["cExpireDate"] != null)
                    {
                        strdate = dr["cExpireDate"].ToString();
                        if (!isLocal)
                        {
                            strdate = strdate.Trim();
                        }
                    }

                    if (dr["cremark"] != null)
                    {
                        strRemark = dr["cremark"].ToString();
                        if (!isLocal)
                        {
                            strRemark = strRemark.Trim();
                        }
                    }

                    stockqty = 0.0;
                    nIndex = 1;
                    nIndex *= 0x80;
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        stockqty = double.Parse(dr["famount"].ToString());
                        if (ClsGlobal.defaultNumberDownQty <= 0)
                        {
                            stockqty *= 100;
                        }
                        else
                        {
                            stockqty *= Math.Pow(10, ClsGlobal.defaultNumberDownQty);
                        }
                    }
                    if (ClsGlobal.defaultShowInprice)
                    {
                        if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                        {
                            inprice1 = double.Parse(dr["finprice"].ToString());

                            if (ClsGlobal.defaultNumberDownPrice <= 0)
                            {
                                inprice1 *= 100;
                            }
                            else
                            {
                                inprice1 *= Math.Pow(10, ClsGlobal.defaultNumberDownPrice);
                            }
                        }
                    }

                    if (ClsGlobal.defaultCustomer.Equals("SYVOTEC"))
                    {
                        inprice1 *= 100;
                    }

                    if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
                    {
                        outprice = double.Parse(dr["foutprice_1"].ToString());
                        if (ClsGlobal.defaultNumberDownPrice <= 0)
                        {
                            outprice *= 100;
                        }
                        else
                        {
                            outprice *= Math.Pow(10, ClsGlobal.defaultNumberDownPrice);
                        }
                    }

                    if (dr["foutprice_2"] != null && dr["foutprice_2"].ToString().Length > 0)
                    {
                        outprice2 = double.Parse(dr["foutprice_2"].ToString());
                        if (ClsGlobal.defaultNumberDownPrice <= 0)
                        {
                            outprice2 *= 100;
                        }
                        else
                        {
                            outprice2 *= Math.Pow(10, ClsGlobal.defaultNumberDownPrice);
                        }
                    }

                    // nCount is a 1-based record number that advances with each new barcode/goods
                    // ID pair, so it always equals the number of the record the current row
                    // belongs to.
                    if (!strBarCode.Equals(backBarCode) || !strBillNo.Equals(backGoodsName))
                    {
                        nCount++;
                    }

                    // Every row with a non-empty batch adds a lot entry, including rows merged
                    // into an earlier record; the entry holds this row's scaled quantity and
                    // nCount as its record number.
                    if (isLot && strbatch.Length > 0)
                    {
                        gsLotInfo = new GoodsLot(strBillNo, strbatch,stockqty,nCount,strProductDate,strdate);
                        lotlist.Add(gsLotInfo);
                    }

                    if (!strBarCode.Equals(backBarCode) || !strBillNo.Equals(backGoodsName))
                    {
                        // The fixed part here is 32 bytes: the same eight length bytes, then
                        // 4-byte values at 8 (record number), 12 (offset of this barcode's first
                        // record), 16 (in-price), 20 (out-price), 24 (second out-price) and 28
                        // (quantity).
                        packdata[nItemType] = (byte)nIndex;
                        bm2 = nItemType;
                        packdata[nItemType] ^= (byte)strBillNo.Length;
                        nItemType++;
                        packdata[nItemType] = (byte)strBarCode.Length;
                        zo = nItemType;
                        nItemType++;
                        packdata[nItemType] = (byte)strgoodsname.Length;
                        len1 = nItemType;
                        nItemType++;

                        packdata[nItemType] = (byte)strspec.Length;
                        len2 = nItemType;
                        nItemType++;

                        packdata[nItemType] = (byte)strunit.Length;
                        tp = nItemType;
                        nItemType++;

                        // This length byte and its string carry the production date, as in
                        // getGoodsFileIndex4; the expiry date goes only into the lot file.
                        packdata[nItemType] = (byte)strProductDate.Length;
                        lotyyww = nItemType;
                        nItemType++;

                        packdata[nItemType] = (byte)strRemark.Length;
                        rmpos = nItemType;
                        nItemType++;

                        packdata[nItemType] = 0;
                        nItemType++;

                        // The record number is what the lot file's entries store, linking each
                        // batch back to its goods record.
                        c = BitConverter.GetBytes(Convert.ToInt32(nCount));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        if (!strBarCode.Equals(backBarCode))
                        {
                            backBarCode = strBarCode;
                            nbarLen = ncurPos;
                        }

                        // The barcode back-pointer sits at bytes 12–15 here because the record
                        // number occupies bytes 8–11.
                        c = BitConverter.GetBytes(Convert.ToInt32(nbarLen));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        c = BitConverter.GetBytes(Convert.ToInt32(inprice1));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        c = BitConverter.GetBytes(Convert.ToInt32(outprice));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        c = BitConverter.GetBytes(Convert.ToInt32(outprice2));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        c = BitConverter.GetBytes(Convert.ToInt32(stockqty));
                        packdata[nItemType] = c[3];
                        packdata[nItemType + 1] = c[2];
                        packdata[nItemType + 2] = c[1];
                        packdata[nItemType + 3] = c[0];
                        nItemType += 4;

                        if (strBarCode.Length > 0)
                        {
                            c = en.GetBytes(strBarCode);
                            packdata[zo] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        if (strBillNo.Length > 0)
                        {
                            c = en.GetBytes(strBillNo);
                            packdata[bm2] = (byte)(nIndex);
                            packdata[bm2] ^= (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                            nblen = c.Length;
                        }
                        else
                        {
                            nblen = 0;
                        }

                        if (strgoodsname.Length > 0)
                        {
                            c = en.GetBytes(strgoodsname);
                            if (c.Length > tempLen)
                            {
                                packdata[len1] = (byte)(tempLen + 1);
                                for (int i = 0; i < tempLen; i++)
                                {
                                    packdata[nItemType + i] = c[i];
                                }

                                nItemType += tempLen;
                            }
                            else
                            {
                                packdata[len1] = (byte)(c.Length + 1);
                                for (int i = 0; i < c.Length; i++)
                                {
                                    packdata[nItemType + i] = c[i];
                                }

                                nItemType += c.Length;
                            }

                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        if (strspec.Length > 0)
                        {
                            c = en.GetBytes(strspec);
                            packdata[len2] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        if (strunit.Length > 0)
                        {
                            c = en.GetBytes(strunit);
                            packdata[tp] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        if (strProductDate.Length > 0)
                        {
                            c = en.GetBytes(strProductDate);
                            packdata[lotyyww] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        if (strRemark.Length > 0)
                        {
                            c = en.GetBytes(strRemark);
                            packdata[rmpos] = (byte)(c.Length + 1);
                            for (int i = 0; i < c.Length; i++)
                            {
                                packdata[nItemType + i] = c[i];
                            }

                            nItemType += c.Length;
                            packdata[nItemType] = (byte)(0);
                            nItemType++;
                        }

                        backGoodsName = strBillNo;
                        backBarCode = strBarCode;

                        // Page handling matches getGoodsFileIndex4, except that the barcode offset
                        // patched on relocation sits at bytes 12–15.
                        if (nextnewPos + nItemType > 4096)
                        {
                            if (nbarLen == ncurPos)
                            {
                                nbarLen = (nMaxPos + 1) * 4096;
                                c = BitConverter.GetBytes(Convert.ToInt32(nbarLen));
                                packdata[12] = c[3];
                                packdata[13] = c[2];
                                packdata[14] = c[1];
                                packdata[15] = c[0];
                            }

                            for (int i = 0; i < 4096 - nextnewPos; i++)
                            {
                                fs.WriteByte((byte)0);
                            }

                            fs.Write(packdata, 0, nItemType);
                            nextnewPos = nItemType;
                            nMaxPos++;
                            ncurPos = nMaxPos * 4096;

                            // Index offsets use the record's final position, after any move to a
                            // new page.
                            if (isIndex && nblen > 0)
                            {
                                gsInfo = new GoodsIndex(strBillNo, nblen, ncurPos);
                                indexlist.Add(gsInfo);
                            }
                            
                            ncurPos += nItemType;
                        }
                        else
                        {
                            if (isIndex && nblen > 0)
                            {
                                gsInfo = new GoodsIndex(strBillNo, nblen, ncurPos);
                                indexlist.Add(gsInfo);
                            }

                            fs.Write(packdata, 0, nItemType);
                            nextnewPos += nItemType;
                            ncurPos += nItemType;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "Ð´ÎÄ¼þ³ö´í£¡", ex.Message, ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                fs.Flush();
                fs.Close();
            }

            // The lot file is written after the data file is closed and before the index file.
            if (isLot)
            {
                lotfs = new FileStream(filepathnameLot, FileMode.Create, FileAccess.ReadWrite);

                // LotComparer orders by record number, then lot number length, then lot number
                // text, so entries for one record and one lot become adjacent.
                lotlist.Sort(0, lotlist.Count, new LotComparer());

                string strtemp = string.Empty;
                nMaxPos = 0;
                nextnewPos = 0;
                nIndex = 0;
                nCount = 0;
                int lots = 0;
                int nindex = 0;
                int numStatic;
                int nextIndex=0;
                int nownewPos=0;
                ncurPos = 0;
                nbarLen = 0;

                try
                {
                    // The extra pass at i == lotlist.Count flushes the last pending entry; the
                    // loop variables keep the final item's values on that pass.
                    for (int i = 0; i <= lotlist.Count; i++)
                    {
                        if (i < lotlist.Count)
                        {
                            strBillNo = lotlist[i].strbm;
                            backLotNo = lotlist[i].strlotno;
                            nindex = lotlist[i].nitemindex;
                            strProductDate= lotlist[i].strProductDate;
                            strdate = lotlist[i].strExpireDate;
                        }

                        // A lot entry is written when the record number or the lot number changes,
                        // or on the final pass. nextIndex starts at 0 and record numbers start at
                        // 1, so the first item always begins a new entry.
                        if (i == lotlist.Count || (nindex != nextIndex) || 
                            (!backLotNo.Equals(strtemp) && strtemp.Length > 0))
                        {
                            if (nIndex > 0)
                            {
                                // Lot entries are paged like data records. Bytes 6–9 of an entry
                                // hold the lot-file offset of the first entry for its record, and
                                // they are moved to the new page start if this entry was that
                                // first one.
                                if (nextnewPos + nIndex > 4096)
                                {
                                    if (nbarLen == ncurPos)
                                    {
                                        nbarLen = (nMaxPos + 1) * 4096;
                                        c = BitConverter.GetBytes(Convert.ToInt32(nbarLen));
                                        packdata[6] = c[3];
                                        packdata[7] = c[2];
                                        packdata[8] = c[1];
                                        packdata[9] = c[0];
                                    }

                                    for (int j = 0; j < 4096 - nextnewPos; j++)
                                    {
                                        lotfs.WriteByte((byte)0);
                                    }

                                    lotfs.Write(packdata, 0, nIndex);
                                    nextnewPos = nIndex;

                                    nMaxPos++;
                                    ncurPos = nMaxPos * 4096;
                                    ncurPos += nIndex;
                                }
                                else
                                {
                                    lotfs.Write(packdata, 0, nIndex);

                                    nextnewPos += nIndex;
                                    ncurPos += nIndex;
                                }
                            }
                            if (i == lotlist.Count)
                            {
                                break;
                            }
                        }

                        // A further row with the same record and lot adds its quantity to the
                        // running total, which is rewritten in place at nownewPos; the dates stay
                        // those of the first row in the group.
                        if (nindex == nextIndex && backLotNo.Equals(strtemp))
                        {
                            stockqty += lotlist[i].nstockqty;
                            c = BitConverter.GetBytes(Convert.ToInt32(stockqty));
                            packdata[nownewPos] = c[3];
                            packdata[nownewPos + 1] = c[2];
                            packdata[nownewPos + 2] = c[1];
                            packdata[nownewPos + 3] = c[0];
                            nCount++;
                        }
                        else
                        {
                            // Lot entry layout: 0xD0, a byte holding the text length, the record
                            // number (4 bytes), the lot-file offset of the record's first lot
                            // entry (4), the quantity (4), then lot number, 0x09, production date,
                            // 0x09, expiry date and a 0 terminator. Example: lot "B01" with empty
                            // dates gives a text length of 6 and a 20-byte entry.
                            nIndex = 0;
                            nCount = 0;
                            stockqty = 0;
                            Array.Clear(packdata, 0, packdata.Length);
                            packdata[nIndex] = (byte)0xd0;
                            nItemType = nIndex;
                            nIndex++;
                            packdata[nIndex] = (byte)backLotNo.Length;
                            numStatic = nIndex;
                            nIndex++;
                            // nbarLen is renewed only when the record number changes, so every lot
                            // entry of one record points to that record's first lot entry.
                            if (nindex != nextIndex)
                            {
                                nbarLen = ncurPos;
                            }
                            c = BitConverter.GetBytes(Convert.ToInt32(nindex));
                            packdata[nIndex] = c[3];
                            packdata[nIndex + 1] = c[2];
                            packdata[nIndex + 2] = c[1];
                            packdata[nIndex + 3] = c[0];
                            nIndex += 4;
                            c = BitConverter.GetBytes(Convert.ToInt32(nbarLen));
                            packdata[nIndex] = c[3];
                            packdata[nIndex + 1] = c[2];
                            packdata[nIndex + 2] = c[1];
                            packdata[nIndex + 3] = c[0];
                            nIndex += 4;
                            // nownewPos remembers where the quantity sits, so later rows of the
                            // same lot can overwrite it without rebuilding the entry.
                            nownewPos = nIndex;
                            stockqty = lotlist[i].nstockqty;
                            c = BitConverter.GetBytes(Convert.ToInt32(stockqty));
                            packdata[nIndex] = c[3];
                            packdata[nIndex + 1] = c[2];
                            packdata[nIndex + 2] = c[1];
                            packdata[nIndex + 3] = c[0];
                            nIndex += 4;
                            // Unlike the data file, the lot text is one tab-separated run with a
                            // single terminator; empty dates leave two adjacent tabs.
                            c = en.GetBytes(backLotNo);
                            for (int j = 0; j < c.Length; j++)
                            {
                                packdata[nIndex + j] = c[j];
                            }
                            lots = c.Length;
                            nIndex += c.Length;
                            packdata[nIndex] =(byte)0x09;
                            nIndex++;
                            lots++;
                            c = en.GetBytes(strProductDate);
                            if (c.Length != 0)
                            {
                                for (int j = 0; j < c.Length; j++)
                                {
                                    packdata[nIndex + j] = c[j];
                                }
                                lots += c.Length;
                                nIndex += c.Length;
                            }
                            
                            packdata[nIndex] =(byte)0x09;
                            nIndex++;
                            lots++;
                            c = en.GetBytes(strdate);
                            if (c.Length != 0)
                            {
                                for (int j = 0; j < c.Length; j++)
                                {
                                    packdata[nIndex + j] = c[j];
                                }
                                lots += c.Length;
                                nIndex += c.Length;
                            }

                            packdata[nIndex] = (byte)0x00;
                            lots++;
                            nIndex++;
                            // Byte 1 receives lots, which counts every byte after the fixed
                            // 14-byte part, including both tabs and the terminator.
                            packdata[numStatic] = (byte)lots;
                            nCount++;
                            strtemp = backLotNo;
                            nextIndex = nindex;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "Ð´ÎÄ¼þ³ö´í£¡", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    lotfs.Flush();
                    lotfs.Close();
                }
            }

            // The goods-ID index is built exactly as in getGoodsFileIndex4, with len2 marking the
            // position of the count byte.
            if (isIndex)
            {
                indexfs = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);

                indexlist.Sort(0, indexlist.Count, new InexComparer());

                string strtemp = string.Empty;
                nMaxPos = 0;
                nextnewPos = 0;
                nIndex = 0;
                nCount = 0;
                len2 = 1;

                try
                {
                    for (int i = 0; i <= indexlist.Count; i++)
                    {
                        if (i < indexlist.Count)
                        {
                            strBillNo = indexlist[i].strGoodsNum;
                        }

                        if (i == indexlist.Count || (!strBillNo.Equals(strtemp) && strtemp.Length > 0))
                        {
                            if (nIndex > 0)
                            {
                                if (nextnewPos + nIndex > 4096)
                                {
                                    for (int j = 0; j < 4096 - nextnewPos; j++)
                                    {
                                        indexfs.WriteByte((byte)0);
                                    }

                                    indexfs.Write(packdata, 0, nIndex);
                                    nextnewPos = nIndex;
                                    nMaxPos++;
                                }
                                else
                                {
                                    indexfs.Write(packdata, 0, nIndex);
                                    nextnewPos += nIndex;
                                }
                            }
                            if (i == indexlist.Count)
                            {
                                break;
                            }
                        }

                        if (strBillNo.Equals(strtemp))
                        {
                            packdata[len2] = (byte)(nCount + 1);
                            c = BitConverter.GetBytes(Convert.ToInt32(indexlist[i].nIndex));
                            packdata[nIndex] = c[3];
                            packdata[nIndex + 1] = c[2];
                            packdata[nIndex + 2] = c[1];
                            packdata[nIndex + 3] = c[0];
                            nIndex += 4;
                            nCount++;
                        }
                        else
                        {
                            nIndex = 0;
                            nCount = 0;
                            Array.Clear(packdata, 0, packdata.Length);
                            packdata[nIndex] = (byte)0xc0;
                            nItemType = nIndex;
                            packdata[nIndex] ^= (byte)strBillNo.Length;
                            nIndex++;
                            packdata[nIndex] = (byte)1;
                            len2 = nIndex;
                            nIndex++;
                            c = en.GetBytes(strBillNo);
                            packdata[nItemType] = (byte)0xc0;
                            packdata[nItemType] ^= (byte)(c.Length + 1);
                            for (int j = 0; j < c.Length; j++)
                            {
                                packdata[nIndex + j] = c[j];
                            }
                            nIndex += c.Length;
                            packdata[nIndex] = (byte)(0);
                            nIndex++;
                            c = BitConverter.GetBytes(Convert.ToInt32(indexlist[i].nIndex));
                            packdata[nIndex] = c[3];
                            packdata[nIndex + 1] = c[2];
                            packdata[nIndex + 2] = c[1];
                            packdata[nIndex + 3] = c[0];
                            nIndex += 4;
                            nCount++;
                            strtemp = strBillNo;
                        }
                    }

                    // Returns the table's row count once all three files are written.
                    return infotable.Rows.Count;
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "Ð´ÎÄ¼þ³ö´í£¡", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    indexfs.Flush();
                    indexfs.Close();
                }
            }

            return infotable.Rows.Count;
        }

        /// <summary>
        /// Index list item collected while the data file is written: the goods ID, its encoded byte
        /// length (nLen) and the absolute offset of a record carrying it (nIndex). The constructor
        /// takes the length before the offset.
        /// </summary>
        private class GoodsIndex
        {
            public string strGoodsNum;
            public int nIndex;
            public int nLen;

            public GoodsIndex(string bm, int len, int index)
            {
                strGoodsNum = bm;
                nLen = len;
                nIndex = index;
            }
        }

        /// <summary>
        /// Orders GoodsIndex items by nLen ascending, then by culture-sensitive string comparison;
        /// for example, "9" sorts before "10" because it is shorter.
        /// </summary>
        private class InexComparer : IComparer<GoodsIndex>
        {
            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                if (x.nLen == y.nLen)
                    return x.strGoodsNum.CompareTo(y.strGoodsNum);
                else
                {
                    return x.nLen - y.nLen;
                }
            }
        }

        /// <summary>
        /// Lot list item: goods ID, batch number, scaled quantity, record number and the two date
        /// strings; nbmlen and nlotlen are the character counts of the goods ID and the batch.
        /// </summary>
        private class GoodsLot
        {
            public string strbm;
            public int nbmlen;
            public string strlotno;
            public int nlotlen;
            public double nstockqty;
            public int nitemindex;
            public string strProductDate;
            public string strExpireDate;

            public GoodsLot(string bm,string lotno,double stockqty,int itemindex,string productDate, string ExpireDate)
            {
                strbm=bm;
                strlotno=lotno;
                nbmlen=bm.Length;
                nlotlen=strlotno.Length;
                nitemindex=itemindex;
                nstockqty = stockqty;
                strProductDate=productDate;
                strExpireDate=ExpireDate;
            }
        }

        /// <summary>
        /// Orders lots by record number, then batch length, then batch text, which puts identical
        /// batches of one record next to each other for the merging loop in
        /// getGoodsFileIndexX7StandardLOT.
        /// </summary>
        private class LotComparer : IComparer<GoodsLot>
        {
            public int Compare(GoodsLot x, GoodsLot y)
            {
                if (x.nitemindex == y.nitemindex)
                {
                    if (x.nlotlen == y.nlotlen)
                        return x.strlotno.CompareTo(y.strlotno);
                    else
                    {
                        return x.nlotlen - y.nlotlen;
                    }
                }
                else
                {
                    return x.nitemindex - y.nitemindex;
                }
            }
        }

    }
}
