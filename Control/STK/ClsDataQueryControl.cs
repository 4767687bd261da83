/*
 * Reads scan, goods, bill and lot data with SQL queries and turns the results into byte buffers or
 * binary files for a handheld device. Each query method builds SQL from optional filters and
 * returns a DataTable, either from ClsGlobal.objTempDataConnect or, when isLocal is false, from
 * the getDB* methods. The *Char methods walk those rows and write big-endian fields into a
 * caller's byte array from a start offset, returning the next free offset so that calls can be
 * chained. The getGoodsFile* methods export all goods into files made of 4096-byte blocks. Their
 * lot and index files are built from lists gathered while the goods file is written, so the goods
 * file must be finished first.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using Boundary.BRATANIA;
using DBAccess.EAI;
using BRATENO.Properties;
using FileFormat.BCP;
using System.Collections;
using System.Collections.Generic;

namespace Control.STK
{
	/// <summary>
	/// Declares no fields of its own. State between calls lives only in ClsGlobal and the data
	/// source, and each method rebuilds its result from its arguments.
	/// </summary>
	public class ClsDataQueryControl:Control.STK.ClsDataOPControl
	{
		/// <summary>
		/// Returns one row per nOrginType with the count of ScanInfo rows and the sum of nAmount.
		/// The iif(isnull(...)) guard turns the sum of a group whose amounts are all NULL into 0
		/// rather than NULL. getRecordChar relies on the column names nOrginType and qty.
		/// </summary>
		public DataTable getRecordCount()
        {
            string sqlcmd="select nOrginType,count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount "+
                          "  from ScanInfo group by nOrginType order by nOrginType";
            return ClsGlobal.objTempDataConnect.DataQuery(sqlcmd);
        }

        /// <summary>
        /// Counts ScanInfo rows and sums nAmount under optional filters, returning a single row
        /// with columns qty and Amount. Every filter is appended only when its argument is
        /// non-empty, after the fixed where 1=1, so each clause can begin with and. A byte is never
        /// negative, so ntype 0 to 254 adds a type filter and 0xFF means no type filter: ntype 3
        /// adds nOrginType=3, while 255 counts every origin type. starttime and endtime bound
        /// cOPTime inclusively at both ends.
        /// </summary>
        public DataTable getconBarcordCount(byte ntype, string barcode, string starttime, string endtime,string selfID, string lotNo)
        {
            string sqlcmd = "select count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount from ScanInfo where 1=1 ";

            if ((ntype >= 0) && (ntype < 0xFF))
            {
                sqlcmd += "and nOrginType=" + ClsCommon.GetSqlString(ntype);
            }

            if (barcode.Length > 0)
            {
                sqlcmd += "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }

            if (selfID.Length > 0)
            {
                sqlcmd += "and cSelfID=" + ClsCommon.GetSqlString(selfID);
            }

            if (lotNo.Length > 0)
            {
                sqlcmd += "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }

            if (starttime.Length > 0)
            {
                sqlcmd += "and cOPTime>=" + ClsCommon.GetSqlString(starttime);
            }

            if (endtime.Length > 0)
            {
                sqlcmd += "and cOPTime<=" + ClsCommon.GetSqlString(endtime);
            }
            // The text of each filter value is produced by ClsCommon.GetSqlString before it is
            // joined into the command.
            return ClsGlobal.objTempDataConnect.DataQuery(sqlcmd);
        }

        /// <summary>
        /// Aggregates GOODS into one row per goods ID and barcode pair, so several lot rows of one
        /// item collapse into one. qty sums famount, and lotcount counts rows whose cBatch is
        /// neither NULL nor empty. Prices and texts take the maximum, ProductDate the earliest and
        /// ExpireDate the latest. With both filters empty, every item is returned. getconGoodsChar3
        /// also calls this with its arguments swapped, so either value can end up matched against
        /// either column.
        /// </summary>
        public DataTable getconGoods(string barcode, string selfID)
        {
            string sqlcmd = "SELECT cgoodsID AS goodsID, cbarcode AS barcode, max(cremark) as remark, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount, " +
                            "min(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, " +
                            "max(finprice) AS inprice, max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty " +
                            "FROM GOODS  where 1=1 ";

            if (barcode.Length > 0)
            {
                sqlcmd = sqlcmd + "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            if (selfID.Length > 0)
            {
                sqlcmd = sqlcmd + "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            // Rows are grouped and ordered by goods ID, then barcode. The encoders below therefore
            // write items in that order and stop at their caps.
            sqlcmd += " GROUP BY cgoodsID, cbarcode order BY cgoodsID, cbarcode";
            
            return ClsGlobal.objTempDataConnect.DataQuery(sqlcmd);
        }

        /// <summary>
        /// Same aggregation as getconGoods, but over BILLS and keyed by bill number as well, so one
        /// goods item on two bills yields two rows. Any empty filter is skipped. With all three
        /// empty, every bill row is grouped and returned, ordered by bill, goods ID and barcode.
        /// </summary>
        public DataTable getconBills(string bill, string barcode, string selfID)
        {
            string sqlcmd = "SELECT cBillNo as Bill,cgoodsID AS goodsID, cbarcode AS barcode, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount,  max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, " +
                            "max(finprice) AS inprice, max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty " +
                            "FROM BILLS  where 1=1 ";

            if (bill.Length > 0)
            {
                sqlcmd = sqlcmd + "and cBillNo=" + ClsCommon.GetSqlString(bill);
            }
            if (barcode.Length > 0)
            {
                sqlcmd = sqlcmd + "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            if (selfID.Length > 0)
            {
                sqlcmd = sqlcmd + "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            sqlcmd += " GROUP BY cBillNo,cgoodsID, cbarcode order BY cBillNo,cgoodsID, cbarcode";

            return ClsGlobal.objTempDataConnect.DataQuery(sqlcmd);
        }

        /// <summary>
        /// Lists lots of the matching goods as one row per cBatch: the earliest production date,
        /// the latest expiry date and the summed famount. Rows without a batch are not filtered
        /// out, so they come back as their own group or groups. With both filters empty, lots of
        /// all goods are merged by batch number alone.
        /// </summary>
        public DataTable getconLots(string barcode, string selfID)
        {
            string sqlcmd = "SELECT cBatch AS Batch,min(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate, sum(famount) AS qty " +
                            "FROM GOODS  where 1=1 ";

            if (barcode.Length > 0)
            {
                sqlcmd = sqlcmd + "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            if (selfID.Length > 0)
            {
                sqlcmd = sqlcmd + "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            sqlcmd += " GROUP BY cBatch order BY cBatch";

            return ClsGlobal.objTempDataConnect.DataQuery(sqlcmd);
        }

        /// <summary>
        /// Overload for callers that pass no stock code and no WiFi flag. It forwards with an empty
        /// stock and isWIFI false, which gives the 15-entry and 720-byte limits of the full method.
        /// </summary>
        public int getconGoodsChar3(bool isLocal, byte[] data, int start, string barcode,string selfID, int isBlurQery)
        {
            return getconGoodsChar3(isLocal, data, start, barcode, selfID, isBlurQery, "", false);
        }

        /// <summary>
        /// Encodes capped goods summaries into data from start. It returns the offset after the
        /// last entry written, or start itself when nothing matched. Rows come from getconGoods
        /// locally or from getDBconGoods remotely; the remote path is read with the same column
        /// names. Each row is parsed into text and numbers and handed to
        /// ClsRealTimeControl.ReturnGoodsInfo3, which writes one entry and returns the new offset.
        /// </summary>
        public int getconGoodsChar3(bool isLocal, byte[] data, int start, string barcode, string selfID, int isBlurQery,string stock, bool isWIFI)
        {
            // location is the running write offset into data. It only grows, by whatever each
            // ReturnGoodsInfo3 call consumes.
            int location = start;
            string goodsname = string.Empty;
            string spar = string.Empty;
            string unit = string.Empty;
            double qty = 0;
            double inprice = 0;
            double outprice = 0;
            double outpirce2 = 0;
            string cbarcode = string.Empty;
            string goodsnum = string.Empty;
            int lotcount = 0;
            string strremark = string.Empty;
            int nremark = 0;

            int count = 0;

            // dt stays null only if the query method itself returns null. The checks further down
            // treat null and an empty table alike: nothing is written.
            DataTable dt = null;
            if (isLocal)
            {
                dt = getconGoods(barcode, selfID);
            }
            else
            {
                dt = getDBconGoods(barcode, selfID);
            }
            // In blur-query or WiFi mode, an empty result gets one retry with barcode and selfID
            // swapped, so a value given as barcode is also tried as a goods ID, and the reverse.
            // For barcode "" and selfID X1, the first query filters cgoodsID='X1'. The retry calls
            // getconGoods("X1", ""), which filters cbarcode='X1'.
            if ((isBlurQery == 1) || isWIFI)
            {
                if ((dt == null) || (dt.Rows.Count == 0))
                {
                    if (isLocal)
                    {
                        dt = getconGoods(selfID, barcode);
                    }
                    else
                    {
                        dt = getDBconGoods(selfID, barcode);
                    }
                }
            }
            // Rows are processed in the order the query returns them, which for getconGoods is by
            // goods ID, then barcode.
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // A database NULL reaches the DataRow indexer as DBNull.Value, whose ToString
                    // is empty. NULL text columns therefore end up as empty strings after Trim.
                    if (dr["goodsID"] != null)
                    {
                        goodsnum = dr["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        goodsnum = string.Empty;
                    }
                    if (dr["barcode"] != null)
                    {
                        cbarcode = dr["barcode"].ToString().Trim();
                    }
                    else
                    {
                        cbarcode = string.Empty;
                    }
                    if (dr["goodsname"] != null)
                    {
                        goodsname = dr["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        goodsname = string.Empty;
                    }
                    if (dr["spec"] != null)
                    {
                        spar = dr["spec"].ToString().Trim();
                    }
                    else
                    {
                        spar = string.Empty;
                    }
                    if (dr["units"] != null)
                    {
                        unit = dr["units"].ToString().Trim();
                    }
                    else
                    {
                        unit = string.Empty;
                    }
                    // The length test maps a NULL aggregate to 0. Any other text must parse as a
                    // double under the current culture, otherwise Double.Parse throws and the
                    // whole call fails.
                    if ((dr["qty"] != null) && (dr["qty"].ToString().Length > 0))
                    {
                        qty = Double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        qty = 0;
                    }
                    if ((dr["inprice"] != null) && (dr["inprice"].ToString().Length > 0))
                    {
                        inprice = Double.Parse(dr["inprice"].ToString());
                    }
                    else
                    {
                        inprice = 0;
                    }
                    if ((dr["outprice"] != null) && (dr["outprice"].ToString().Length > 0))
                    {
                        outprice = Double.Parse(dr["outprice"].ToString());
                    }
                    else
                    {
                        outprice = 0;
                    }
                    if ((dr["outprice2"] != null) && (dr["outprice2"].ToString().Length > 0))
                    {
                        outpirce2 = Double.Parse(dr["outprice2"].ToString());
                    }
                    else
                    {
                        outpirce2 = 0;
                    }
                    // Only the remote remark is trimmed. A local remark is compared below exactly
                    // as stored, so it must be precisely "1" to set the flag.
                    if (dr["remark"] != null)
                    {
	                    strremark = dr["remark"].ToString();
                        if (!isLocal)
                        {
                            strremark=strremark.Trim();
                        }
                    }
                    // A remark of exactly "1" sets bit 7 of the flag: nremark becomes 1 * 128 =
                    // 128. Any other remark gives 0, and ReturnGoodsInfo3 receives the value as
                    // its last argument.
                    if (strremark.Equals("1"))
                    {
                        nremark = 1;
                    }
                    else
                    {
                        nremark = 0;
                    }
                    nremark = nremark * 128;
                    // lotcount is the number of rows with a non-empty batch that the query grouped
                    // into this item. For an item with three lot rows and one row without a batch,
                    // it arrives as 3.
                    if ((dr["lotcount"] != null) && (dr["lotcount"].ToString().Length > 0))
                    {
                        lotcount = int.Parse(dr["lotcount"].ToString());
                    }
                    else
                    {
                        lotcount = 0;
                    }
                    // Blur and WiFi queries write every row. Otherwise a row is written only when
                    // the caller gave a barcode or a selfID. All three branches make the same
                    // call, so the choice decides only whether a row is written, not its layout.
                    if ((isBlurQery == 1)|| isWIFI)
                    {
                        location = ClsRealTimeControl.ReturnGoodsInfo3(data, location,
                            goodsnum, cbarcode, goodsname, spar, unit, qty, inprice, outprice, outpirce2, lotcount, nremark);
                    }
                    else if (barcode.Length > 0)
                    {
                        location = ClsRealTimeControl.ReturnGoodsInfo3(data, location,
                            goodsnum, cbarcode, goodsname, spar, unit, qty, inprice, outprice, outpirce2, lotcount, nremark);
                    }
                    else if (selfID.Length > 0)
                    {
                        location = ClsRealTimeControl.ReturnGoodsInfo3(data, location,
                            goodsnum, cbarcode, goodsname, spar, unit, qty, inprice, outprice, outpirce2, lotcount, nremark);
                    }
                    // Limits are checked after each write. Without WiFi the loop stops after 15
                    // entries or once the offset reaches 720, so the last entry can run past 720
                    // and data needs room for it. With 50-byte entries from start 0, the loop
                    // stops after the 15th at offset 750. With WiFi only the 150-entry cap
                    // applies.
                    count++;
                    if (!isWIFI)
                    {
                        if (count >= 15)
                        {
                            break;
                        }
                        if (location >= 720)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (count >= 150)
                        {
                            break;
                        }
                    }
                }
            }
            // Callers chain by passing this value as the next start. The bytes written are
            // location - start.
            return location;
        }
        /// <summary>
        /// 查询商品信息（含生产日期及备注）上传
        /// </summary>
        public int getconGoodsChar3X7Lot(bool isLocal, byte[] data, int start, string barcode, string selfID, string shopCode, int isBlurQery, bool isWIFI)
        {
            // Uses the same row lookup, swap retry and limits as getconGoodsChar3. Each entry is
            // written by ReturnGoodsInfo4Lot and also carries the production date and the remark
            // text. ClsGlobal display settings are applied to every row: stock and purchase price
            // can be zeroed and the two sale prices swapped.
            int location = start;
            string goodsname = string.Empty;
            string spar = string.Empty;
            string unit = string.Empty;
            double qty = 0;
            double inprice = 0;
            double outprice = 0;
            double outpirce2 = 0;
            string cbarcode = string.Empty;
            string goodsnum = string.Empty;
            string productdate = string.Empty;
            int lotcount = 0;
            string remark = string.Empty;
            int nremark = 0;

            int count = 0;

            // As in getconGoodsChar3, the local or remote source is chosen by isLocal, and a
            // remote result is expected to carry the same aliased columns.
            DataTable dt = null;
            if (isLocal)
            {
                dt = getconGoods(barcode, selfID);
            }
            else
            {
                dt = getDBconGoods(barcode, selfID);
            }

            // Same swap retry as getconGoodsChar3: one retry with barcode and selfID exchanged,
            // only when the first query found nothing.
            if ((isBlurQery == 1)|| isWIFI)
            {
                if ((dt == null) || (dt.Rows.Count == 0))
                {
                    if (isLocal)
                    {
                        dt = getconGoods(selfID, barcode);
                    }
                    else
                    {
                        dt = getDBconGoods(selfID, barcode);
                    }
                }
            }
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["goodsID"] != null)
                    {
                        goodsnum = dr["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        goodsnum = string.Empty;
                    }
                    if (dr["barcode"] != null)
                    {
                        cbarcode = dr["barcode"].ToString().Trim();
                    }
                    else
                    {
                        cbarcode = string.Empty;
                    }
                    if (dr["goodsname"] != null)
                    {
                        goodsname = dr["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        goodsname = string.Empty;
                    }
                    if (dr["spec"] != null)
                    {
                        spar = dr["spec"].ToString().Trim();
                    }
                    else
                    {
                        spar = string.Empty;
                    }
                    if (dr["units"] != null)
                    {
                        unit = dr["units"].ToString().Trim();
                    }
                    else
                    {
                        unit = string.Empty;
                    }
                    // Quantity is parsed first and may then be blanked by the display setting
                    // below. The parse still runs and can still throw on malformed text.
                    if ((dr["qty"] != null) && (dr["qty"].ToString().Length > 0))
                    {
                        qty = Double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        qty = 0;
                    }

                    // When stock quantities are not to be shown, qty is sent as 0 rather than left
                    // out, so every entry keeps the same layout.
                    if (!ClsGlobal.isShowStockqty)
                    {
                        qty = 0;
                    }

                    if ((dr["inprice"] != null) && (dr["inprice"].ToString().Length > 0))
                    {
                        inprice = Double.Parse(dr["inprice"].ToString());
                    }
                    else
                    {
                        inprice = 0;
                    }
                    // Purchase price is hidden the same way, as a zero, when isShowInPrice is off.
                    if (!ClsGlobal.isShowInPrice)
                    {
                        inprice = 0;
                    }
                    if ((dr["outprice"] != null) && (dr["outprice"].ToString().Length > 0))
                    {
                        outprice = Double.Parse(dr["outprice"].ToString());
                    }
                    else
                    {
                        outprice = 0;
                    }
                    if ((dr["outprice2"] != null) && (dr["outprice2"].ToString().Length > 0))
                    {
                        outpirce2 = Double.Parse(dr["outprice2"].ToString());
                    }
                    else
                    {
                        outpirce2 = 0;
                    }
                    // With defaultShowSaleType 1, the second sale price is sent in the first slot.
                    // An item with outprice 12 and outprice2 10 is sent as 10 and 12.
                    if (ClsGlobal.defaultShowSaleType == 1)
                    {
                        double temp = outpirce2;
                        outpirce2 = outprice;
                        outprice = temp;
                    }
                    // ProductDate is the earliest production date among the item's rows, as
                    // computed by the query. Only remote text is trimmed.
                    if (dr["ProductDate"] != null)
                    {
                        productdate = dr["ProductDate"].ToString();
                        if (!isLocal)
                        {
                            productdate = productdate.Trim();
                        }
                    }
                    if (dr["remark"] != null)
                    {
                        remark = dr["remark"].ToString();
                        if (!isLocal)
                        {
                            remark = remark.Trim();
                        }
                    }
                    // Here the flag is set for every row, so ReturnGoodsInfo4Lot always gets 128
                    // whatever the remark says. The remark text itself travels as a separate
                    // argument.
                    nremark = 1;
                    nremark = nremark * 128;
                    if ((dr["lotcount"] != null) && (dr["lotcount"].ToString().Length > 0))
                    {
                        lotcount = int.Parse(dr["lotcount"].ToString());
                    }
                    else
                    {
                        lotcount = 0;
                    }
                    // Unlike getconGoodsChar3, isWIFI alone does not make a row writable. Outside
                    // blur mode, a row is written only when barcode or selfID was given.
                    if (isBlurQery == 1)
                    {
                        location = ClsRealTimeControl.ReturnGoodsInfo4Lot(data, location,
                            goodsnum, cbarcode, goodsname, spar, unit, qty, inprice, outprice, outpirce2, productdate, remark, lotcount, nremark);
                    }
                    else if (barcode.Length > 0)
                    {
                        location = ClsRealTimeControl.ReturnGoodsInfo4Lot(data, location,
                            goodsnum, cbarcode, goodsname, spar, unit, qty, inprice, outprice, outpirce2, productdate, remark, lotcount, nremark);
                    }
                    else if (selfID.Length > 0)
                    {
                        location = ClsRealTimeControl.ReturnGoodsInfo4Lot(data, location,
                            goodsnum, cbarcode, goodsname, spar, unit, qty, inprice, outprice, outpirce2, productdate, remark, lotcount, nremark);
                    }
                    // Same caps as getconGoodsChar3: 15 entries or offset 720 without WiFi, 150
                    // entries with it.
                    count++;
                    if (!isWIFI)
                    {
                        if (count >= 15)
                        {
                            break;
                        }
                        if (location >= 720)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (count >= 150)
                        {
                            break;
                        }
                    }
                }
            }
            return location;
        }
        /// <summary>
        /// Overload without stock or WiFi arguments, so the full method applies its 15-entry and
        /// 720-byte limits.
        /// </summary>
        public int getconBillsChar(bool isLocal, byte[] data, int start, string bill, string barcode, string selfID)
        {
            return getconBillsChar(isLocal, data, start, bill, barcode, selfID, "", false);
        }

        /// <summary>
        /// Encodes bill rows that match bill, barcode and selfID into data from start, and returns
        /// the next free offset. Each row is parsed like a goods row and passed to ReturnGoodsInfo3
        /// with flag value 0. No swap retry is made when nothing matches.
        /// </summary>
        public int getconBillsChar(bool isLocal, byte[] data, int start, string bill, string barcode, string selfID,string stock, bool isWIFI)
        {
            int location = start;
            string goodsname = string.Empty;
            string spar = string.Empty;
            string unit = string.Empty;
            double qty = 0;
            double inprice = 0;
            double outprice = 0;
            double outpirce2 = 0;
            string cbarcode = string.Empty;
            string goodsnum = string.Empty;
            int lotcount = 0;
            int count = 0;

            DataTable dt = null;
            if (isLocal)
            {
                dt = getconBills(bill, barcode, selfID);
            }
            else
            {
                dt = getDBconBills(bill, barcode, selfID);
            }
            // An empty or null result writes nothing and returns start unchanged.
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["goodsID"] != null)
                    {
                        goodsnum = dr["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        goodsnum = string.Empty;
                    }
                    if (dr["barcode"] != null)
                    {
                        cbarcode = dr["barcode"].ToString().Trim();
                    }
                    else
                    {
                        cbarcode = string.Empty;
                    }
                    if (dr["goodsname"] != null)
                    {
                        goodsname = dr["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        goodsname = string.Empty;
                    }
                    if (dr["spec"] != null)
                    {
                        spar = dr["spec"].ToString().Trim();
                    }
                    else
                    {
                        spar = string.Empty;
                    }
                    if (dr["units"] != null)
                    {
                        unit = dr["units"].ToString().Trim();
                    }
                    else
                    {
                        unit = string.Empty;
                    }
                    if ((dr["qty"] != null) && (dr["qty"].ToString().Length > 0))
                    {
                        qty = Double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        qty = 0;
                    }
                    if ((dr["inprice"] != null) && (dr["inprice"].ToString().Length > 0))
                    {
                        inprice = Double.Parse(dr["inprice"].ToString());
                    }
                    else
                    {
                        inprice = 0;
                    }
                    if ((dr["outprice"] != null) && (dr["outprice"].ToString().Length > 0))
                    {
                        outprice = Double.Parse(dr["outprice"].ToString());
                    }
                    else
                    {
                        outprice = 0;
                    }
                    if ((dr["outprice2"] != null) && (dr["outprice2"].ToString().Length > 0))
                    {
                        outpirce2 = Double.Parse(dr["outprice2"].ToString());
                    }
                    else
                    {
                        outpirce2 = 0;
                    }
                    // lotcount comes from the bill grouping: the rows of this goods item on this
                    // bill that carry a non-empty batch.
                    if ((dr["lotcount"] != null) && (dr["lotcount"].ToString().Length > 0))
                    {
                        lotcount = int.Parse(dr["lotcount"].ToString());
                    }
                    else
                    {
                        lotcount = 0;
                    }

                    // The output blanks whichever field the caller searched by. A barcode search
                    // sends the goods ID with an empty barcode; a selfID search sends the barcode
                    // with an empty goods ID. With neither given, no entry is written for the row.
                    if (barcode.Length > 0)
                    {
                        location = ClsRealTimeControl.ReturnGoodsInfo3(data, location, goodsnum, string.Empty, goodsname, spar, unit, qty, inprice, outprice, outpirce2,lotcount, 0);
                    }
                    else if (selfID.Length > 0)
                    {
                        location = ClsRealTimeControl.ReturnGoodsInfo3(data, location, string.Empty, cbarcode, goodsname, spar, unit, qty, inprice, outprice, outpirce2,lotcount, 0);
                    }
                    count++;
                    // Only the non-WiFi path is capped, at 15 entries or offset 720. With isWIFI,
                    // every matching row is written, so data must be large enough for all of them.
                    if (!isWIFI)
                    {
                        if (count >= 15)
                        {
                            break;
                        }
                        if (location >= 720)
                        {
                            break;
                        }
                    }
                }
            }
            // The returned offset is where the next encoder should start.
            return location;
        }

        /// <summary>
        /// Overload without stock or WiFi arguments. The full method then stops at 15 lots or
        /// offset 720.
        /// </summary>
        public int getconLotsChar(bool isLocal, byte[] data, int start, string barcode,string selfID)
        {
            return getconLotsChar(isLocal, data, start, barcode, selfID,"",false);
        }

        /// <summary>
        /// Encodes the lots of the matching goods into data from start, one ReturnLotInfo2 entry
        /// per batch row, and returns the next free offset. With both filters empty, lots of every
        /// item are listed, merged by batch number.
        /// </summary>
        public int getconLotsChar(bool isLocal, byte[] data, int start, string barcode,string selfID,string stock, bool isWIFI)
        {
            int location = start;
            string lotNo = string.Empty;
            string productdate = string.Empty;
            string expiredate = string.Empty;
            double qty = 0;
            int count = 0;

            DataTable dt = null;
            if (isLocal)
            {
                dt = getconLots(barcode, selfID);
            }
            else
            {
                dt = getDBconLots(barcode, selfID);
            }
            // Rows arrive ordered by batch number, so the cap keeps the first batches in that
            // order.
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["Batch"] != null)
                    {
                        lotNo = dr["Batch"].ToString().Trim();
                    }
                    else
                    {
                        lotNo = string.Empty;
                    }
                    if (dr["ProductDate"] != null)
                    {
                        productdate = dr["ProductDate"].ToString().Trim();
                        // With ProcessLotDateLine set, every hyphen is removed from both dates
                        // before encoding: 1-2 becomes 12. The setting is read for each row.
                        if (ClsGlobal.ProcessLotDateLine)
                        {
                            productdate = productdate.Replace("-", "");
                        }
                    }
                    else
                    {
                        productdate = string.Empty;
                    }
                    if (dr["ExpireDate"] != null)
                    {
                        expiredate = dr["ExpireDate"].ToString().Trim();
                        if (ClsGlobal.ProcessLotDateLine)
                        {
                            expiredate = expiredate.Replace("-", "");
                        }
                    }
                    else
                    {
                        expiredate = string.Empty;
                    }
                    // A NULL quantity sum becomes 0; other text must parse as a double.
                    if ((dr["qty"] != null) && (dr["qty"].ToString().Length > 0))
                    {
                        qty = Double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        qty = 0;
                    }

                    location = ClsRealTimeControl.ReturnLotInfo2(data, location, lotNo, productdate, expiredate, qty);
  
                    count++;
                    // As in getconBillsChar, only the non-WiFi path stops at 15 entries or offset
                    // 720.
                    if (!isWIFI)
                    {
                        if (count >= 15)
                        {
                            break;
                        }
                        if (location >= 720)
                        {
                            break;
                        }
                    }
                }
            }
            return location;
        }
        /// <summary>
        /// Writes five 4-byte big-endian scan counts, one for each nOrginType from 0 to 4, and
        /// returns start + 20. A type with no ScanInfo rows is written as 0. Types outside 0 to 4
        /// are not reported.
        /// </summary>
        public int getRecordChar(byte[] data, int start)
        {
            DataTable dt = getRecordCount();
            int location = start;
            int qty = 0;
            DataRow[] drs;
            for (int i=0;i<5;i++)
            {
                // DataTable.Select filters the in-memory result by origin type, so the five counts
                // need only one query.
                drs = dt.Select("nOrginType=" + i);
                qty = 0;
                if (drs.Length != 0)
                {
                    qty = Int32.Parse(drs[0]["qty"].ToString());
                }
                // Each byte keeps one 8-bit slice, because the byte cast keeps only the low 8 bits
                // of each quotient. For qty 300 the bytes are 0, 0, 1, 44, since 300 / 256 = 1 and
                // 300 % 256 = 44.
                data[location] = (byte)(qty / 0x1000000);
                data[location + 1] = (byte)(qty / 0x10000);
                data[location + 2] = (byte)(qty / 0x100);
                data[location + 3] = (byte)(qty % 0x100);
                location = location + 4;
            }
            return location;  
        }

        /// <summary>
        /// Writes two 4-byte big-endian values from getconBarcordCount and returns start + 8. The
        /// first is the filtered row count, the second the amount sum times 100. A missing or empty
        /// result writes zeros for both.
        /// </summary>
        public int getTypeRecordChar(byte[] data, int start, byte ntype, string barcode, string starttime, string endtime,string selfID,string lotNo)
        {
            DataTable dt = getconBarcordCount(ntype, barcode, starttime, endtime,selfID,lotNo);
            int location = start;
            double qty=0;
            for (int i = 0; i < 2;i++ )
            {
                qty = 0;
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                    // Column 0 is qty and column 1 is Amount, following the select list of
                    // getconBarcordCount. An empty value leaves qty at 0.
                    if ((dt.Rows[0][i] != null) && (dt.Rows[0][i].ToString().Length > 0))
                    {
                        qty = Double.Parse(dt.Rows[0][i].ToString());
                    }
                    // The amount is sent in hundredths: 2.5 becomes 250. The count is sent
                    // unscaled.
                    if (i == 1)
                    {
                        qty = qty * 100;
                    }
                }

                // Convert.ToInt32 rounds to the nearest integer, halves to even, and throws
                // OverflowException outside the Int32 range. BitConverter uses host byte order, so
                // on a little-endian host writing bTemp[3] first makes the field big-endian. That
                // is the same layout getRecordChar builds by division.
                Byte[] bTemp = BitConverter.GetBytes(Convert.ToInt32(qty));
                data[location] = bTemp[3];
                data[location + 1] = bTemp[2];
                data[location + 2] = bTemp[1];
                data[location + 3] = bTemp[0];
                location = location + 4;
            }
            return location;  
        }

        /// <summary>
        /// Lists every bill number in Bill in ascending order. The three bill encoders below each
        /// take a different slice of this list.
        /// </summary>
        public DataTable getBillNos()
        {
            string sqlcmd = "select BillNo   from Bill order by BillNo";
            return ClsGlobal.objTempDataConnect.DataQuery(sqlcmd);
        }

        /// <summary>
        /// Writes a length byte followed by up to 7 bill numbers, each passed through
        /// ClsBitDataControl.FillString with width 8, and returns the next free offset. The length
        /// byte is the bill count times 8, so three bills give 24. It stays 0 when the table is
        /// empty, and the method then returns start + 1.
        /// </summary>
        public int getBillNoChar(byte[] data, int start)
        {
            int BillLen = 8;
            int location = start;
            int count = 0;
            // The length byte is reserved first and filled in after the loop, once the number of
            // bills written is known.
            data[start] = 0;
            location++;
            byte[] bTemp;
            string BillNo = string.Empty;
            DataTable dt = getBillNos();
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                foreach(DataRow dr in dt.Rows)
                {
                    BillNo=ClsBitDataControl.FillString(dr[0].ToString().Trim(),BillLen);
                    // Bytes come from the platform default encoding, and location advances by the
                    // encoded length of each filled bill number.
                    bTemp = Encoding.Default.GetBytes(BillNo);
                    for (int i = 0; i < bTemp.Length; i++)
                    {
                        data[location + i] = bTemp[i];
                    }
                    location = location + bTemp.Length;
                    count++;
                    if (count >= 7)
                    {
                        break;
                    }
                }
                // Set only when the table had rows; otherwise the reserved byte keeps the 0
                // written above.
                data[start] = (byte)(count * BillLen);
            }
            return location;
        }
        
        /// <summary>
        /// Writes up to 10 bill numbers, each as a length byte and at most 18 encoded bytes, with
        /// no leading count, and returns the next free offset. Bill AB123 is written as 5 followed
        /// by its five bytes. A 20-byte bill number is cut to its first 18 bytes, with length 18.
        /// An empty table writes nothing and returns start.
        /// </summary>
        public int getBillNosChar(byte[] data, int start)
        {
            int location = start;

            int count = 0;
            byte[] bTemp;
            string strTemp = string.Empty;
            DataTable dt = getBillNos();
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    strTemp = dr[0].ToString().Trim();
                    bTemp = Encoding.Default.GetBytes(strTemp);
                    if (bTemp.Length > 18)
                    {
                        data[location] = 18; 
                    }
                    else
                    {
                        data[location] = (byte)bTemp.Length;
                    }
                    location++;

                    for (int i = 0; i < bTemp.Length; i++)
                    {
                        if (i >= 18)
                        {
                            break;
                        }
                        data[location + i] = bTemp[i];
                    }
                    // Advancing by the capped length keeps the next length byte right after the
                    // bytes actually copied.
                    location = location + Math.Min(bTemp.Length, 18);
                    count++;
                    if (count >= 10)
                    {
                        break;
                    }
                }
            }
            return location;
        }
        
        /// <summary>
        /// Returns the same first 7 filled bill numbers as getBillNoChar, joined into one string
        /// with no separators and no length prefix. An empty table gives an empty string.
        /// </summary>
        public string getBillNoStrs()
        {
            int BillLen = 8;
            string strrtn = string.Empty;
            DataTable dt = getBillNos();
            int count = 0;
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    strrtn=strrtn+ClsBitDataControl.FillString(dr[0].ToString().Trim(), BillLen);
                    count++;
                    if (count >= 7)
                    {
                        break;
                    }
                }
            }

            return strrtn;
        }

        /// <summary>
        /// Returns the first bill number in ascending order, trimmed. When there is none it returns
        /// the literal text NULL, so callers compare against that text rather than against null.
        /// </summary>
        public string getBillNo()
        {
            DataTable dt = getBillNos();
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                 return dt.Rows[0][0].ToString().Trim();
            }
            else
            {
                return "NULL";
            }
        }

        /// <summary>
        /// Looks up one goods row by barcode, selfID and lot. On a match it copies name, spec,
        /// unit, stock, purchase price and first sale price into the ref arguments and returns 0.
        /// With no row it puts the not-found resource text into strgoodname and returns -1. Only
        /// the first row is read, and a ref argument whose column is blank keeps the value the
        /// caller passed in.
        /// </summary>
        public int getGoodsInfo(bool isLocal, string barcode, string selfID, string lotNo, ref string strgoodname, ref string strspec, ref string strunit, ref double stockqty, ref double inprice, ref double outprice)
        {
            DataTable dt = null;
            if (isLocal)
            {
                dt = getGoodsinfoData(barcode, selfID, lotNo);
            }
            else
            {
                dt = getDBGoodsinfoData(barcode, selfID, lotNo);
            }
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                if (dt.Rows[0]["cgoodsname"] != null)
                {
                    strgoodname = dt.Rows[0]["cgoodsname"].ToString().Trim();
                }
                if (dt.Rows[0]["cspec"] != null)
                {
                    strspec = dt.Rows[0]["cspec"].ToString().Trim();
                }
                if (dt.Rows[0]["cunits"] != null)
                {
                    strunit = dt.Rows[0]["cunits"].ToString().Trim();
                }
                if ((dt.Rows[0]["famount"] != null) && (dt.Rows[0]["famount"].ToString().Length > 0))
                {
                    stockqty = double.Parse(dt.Rows[0]["famount"].ToString());
                }
                if ((dt.Rows[0]["finprice"] != null) && (dt.Rows[0]["finprice"].ToString().Length > 0))
                {
                    inprice = double.Parse(dt.Rows[0]["finprice"].ToString());
                }
                if ((dt.Rows[0]["foutprice_1"] != null) && (dt.Rows[0]["foutprice_1"].ToString().Length > 0))
                {
                    outprice = double.Parse(dt.Rows[0]["foutprice_1"].ToString());
                }
                return 0;
            }
            else
            {
                // On a miss, only strgoodname is changed; the numeric ref arguments keep their
                // incoming values.
                strgoodname = Resources.rsQueryNotFind;
                return -1;
            }
        }

        /// <summary>
        /// Exports every row from getGoodsinfoData with empty filters into a data file of 4096-byte
        /// blocks and a sorted index file. It returns the number of rows exported, or -1 when no
        /// table comes back. Rows are not aggregated, so an item with several lot rows gives
        /// several records and several index entries. Each record is at most 256 bytes, and its
        /// index entry holds the number of the block it starts in.
        /// </summary>
        public int getGoodsFile(bool isLocal, string filepathname, string filePathNameIndex)
        {
            DataTable dt = null;
            if (isLocal)
            {
                dt = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                dt = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            if (dt == null)
            {
                return -1;
            }
            // The platform default encoding is used for every text field here, so byte lengths,
            // not character counts, end up in the headers.
            Encoding encode = Encoding.Default;
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch { }
            // A failed delete above is ignored. FileMode.Create truncates an existing file anyway,
            // so a leftover file never leaks old bytes into the export.
            FileStream fs = new FileStream(filepathname, FileMode.Create);

            bool blIndex = true;
            FileStream fsIndex = null;
            if (blIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                    {
                        File.Delete(filePathNameIndex);
                    }
                }
                catch { }
                // The index stream is opened for reading and writing because it is searched and
                // shifted in place while records are added.
                fsIndex = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);
            }

            int bufferlen = 0;
            int barcodelen, comlencount, othervalulen, ncomlen;
            double stockqty = 0;
            double inprice = 0;
            double outprice = 0;
            byte[] bTemp, buffer;
            byte[] moveBuffer = new byte[4096];
            string strbm = string.Empty;
            string strhtm = string.Empty;
            string strmc = string.Empty;
            string strgg = string.Empty;
            string strdw = string.Empty;
            string strIndex;
            int nTemp;
            int goodsnamelen = 0;
            int location = 0;
            int comsize = 0;
            long nLenIndex = 0;
            long nMovePos;
            int nIndexCount = 0;
            int nLoop = 0;
            int nMid = 0;
            int nLow = 0;
            int nHigh = 0;

            // Each row produces exactly one record and one index entry, in query order. Sorting
            // happens only in the index.
            foreach (DataRow dr in dt.Rows)
            {
                bufferlen = 0;
                strbm = string.Empty;
                strhtm = string.Empty;
                strmc = string.Empty;
                strgg = string.Empty;
                strdw = string.Empty;
                // A fresh 256-byte buffer per row bounds one record. Every length in its header is
                // a single byte.
                buffer = new byte[256];
                inprice = 0;
                outprice = 0;
                stockqty = 0;

                if (dr["cbarcode"] != null)
                {
                    // Local values are used untrimmed, so padding stored in the local table
                    // becomes part of the record. Remote values are trimmed.
                    strbm = dr["cbarcode"].ToString();
                    if (!isLocal)
                    {
                        strbm = strbm.Trim();
                    }
                }
                if (dr["cgoodsID"] != null)
                {
                    strhtm = dr["cgoodsID"].ToString();
                    if (!isLocal)
                    {
                        strhtm = strhtm.Trim();
                    }
                }
                if (dr["cgoodsname"] != null)
                {
                    strmc = dr["cgoodsname"].ToString();
                    if (!isLocal)
                    {
                        strmc = strmc.Trim();
                    }
                }
                if (dr["cspec"] != null)
                {
                    strgg = dr["cspec"].ToString();
                    if (!isLocal)
                    {
                        strgg = strgg.Trim();
                    }
                }
                if (dr["cunits"] != null)
                {
                    strdw = dr["cunits"].ToString();
                    if (!isLocal)
                    {
                        strdw = strdw.Trim();
                    }
                }
                // Stock and prices are stored as integers in hundredths: a price of 3.25 becomes
                // 325.
                if ((dr["famount"] != null) && (dr["famount"].ToString().Length > 0))
                {
                    stockqty = double.Parse(dr["famount"].ToString());
                    stockqty = stockqty * 100;
                }
                if ((dr["finprice"] != null) && (dr["finprice"].ToString().Length > 0))
                {
                    inprice = double.Parse(dr["finprice"].ToString());
                    inprice = inprice * 100;
                }
                if ((dr["foutprice_1"] != null) && (dr["foutprice_1"].ToString().Length > 0))
                {
                    outprice = double.Parse(dr["foutprice_1"].ToString());
                    outprice = outprice * 100;
                }
                // The four header bytes first hold character counts. Each is later overwritten
                // with the encoded byte count plus 1 for the trailing 0, when that field is
                // present; an absent field keeps 0. The header order is ID, barcode,
                // name-and-spec, unit, while the bodies follow in the order barcode, ID,
                // name-and-spec, unit.
                goodsnamelen = strmc.Length + strgg.Length;
                // XOR with 0x80 sets the high bit on top of a length below 128. A 5-byte goods ID
                // gives 0x80 ^ 6 = 0x86 after the rewrite further down, and an empty ID leaves
                // 0x80.
                buffer[bufferlen] = 0x80;
                comlencount = bufferlen;
                buffer[bufferlen] = (byte)(buffer[bufferlen] ^ (byte)(strhtm.Length));
               
                bufferlen++;
                // The positions of the length bytes are remembered so they can be rewritten once
                // the encoded lengths are known.
                buffer[bufferlen] = (byte)(strbm.Length);
                barcodelen = bufferlen;
                bufferlen++;
                buffer[bufferlen] = (byte)(goodsnamelen);
                othervalulen = bufferlen;
                bufferlen++;
                buffer[bufferlen] = (byte)(strdw.Length);
                ncomlen = bufferlen;
                bufferlen++;

                // Three 4-byte big-endian integers follow the header at offsets 4, 8 and 12:
                // purchase price, first sale price and stock, each already in hundredths.
                // Convert.ToInt32 rounds halves to even.
                nTemp = System.Convert.ToInt32(inprice);
                bTemp = BitConverter.GetBytes(nTemp);
                buffer[bufferlen] = bTemp[3];
                buffer[bufferlen + 1] = bTemp[2];
                buffer[bufferlen + 2] = bTemp[1];
                buffer[bufferlen + 3] = bTemp[0];
                bufferlen = bufferlen + 4;

                nTemp = System.Convert.ToInt32(outprice);
                bTemp = BitConverter.GetBytes(nTemp);
                buffer[bufferlen] = bTemp[3];
                buffer[bufferlen + 1] = bTemp[2];
                buffer[bufferlen + 2] = bTemp[1];
                buffer[bufferlen + 3] = bTemp[0];
                bufferlen = bufferlen + 4;

                nTemp = System.Convert.ToInt32(stockqty);
                bTemp = BitConverter.GetBytes(nTemp);
                buffer[bufferlen] = bTemp[3];
                buffer[bufferlen + 1] = bTemp[2];
                buffer[bufferlen + 2] = bTemp[1];
                buffer[bufferlen + 3] = bTemp[0];
                bufferlen = bufferlen + 4;

                // Each text field is written as its bytes plus a 0 terminator, and its header byte
                // becomes byte length + 1. A 13-byte barcode writes 14 bytes and sets byte 1 to
                // 14.
                if (strbm.Length > 0)
                {
                    bTemp = encode.GetBytes(strbm);
                    buffer[barcodelen] = (byte)(bTemp.Length + 1);
                    for (int i = 0; i < bTemp.Length; i++)
                    {
                        buffer[bufferlen + i] = bTemp[i];
                    }
                    bufferlen = bufferlen + bTemp.Length;
                    buffer[bufferlen] = 0;
                    bufferlen++;
                }
                if (strhtm.Length > 0)
                {
                    bTemp = encode.GetBytes(strhtm);
                    buffer[comlencount] = 0x80;
                    buffer[comlencount] = (byte)(buffer[comlencount] ^ (byte)(bTemp.Length + 1));
                    for (int i = 0; i < bTemp.Length; i++)
                    {
                        buffer[bufferlen + i] = bTemp[i];
                    }
                    bufferlen = bufferlen + bTemp.Length;
                    buffer[bufferlen] = 0;
                    bufferlen++;
                }
                // Name and spec share one field, separated by a space and the byte 0x07. For name
                // AB and spec C the bytes are A, B, 0x20, 0x07, C, 0. goodsnamelen counts 2 + 1 +
                // 1 + 1 = 5, so byte 2 becomes 6.
                if (goodsnamelen > 0)
                {
                    bTemp = encode.GetBytes(strmc);
                    for (int i = 0; i < bTemp.Length; i++)
                    {
                        buffer[bufferlen + i] = bTemp[i];
                    }
                    goodsnamelen = bTemp.Length;
                    bufferlen = bufferlen + bTemp.Length;
                    buffer[bufferlen] = 0x20;
                    bufferlen++;
                    goodsnamelen++;
                    buffer[bufferlen] = 0x07;
                    bufferlen++;
                    goodsnamelen++;
                    bTemp = encode.GetBytes(strgg);
                    for (int i = 0; i < bTemp.Length; i++)
                    {
                        buffer[bufferlen + i] = bTemp[i];
                    }
                    goodsnamelen = goodsnamelen + bTemp.Length;
                    bufferlen = bufferlen + bTemp.Length;
                    buffer[othervalulen] = (byte)(goodsnamelen + 1);
                    buffer[bufferlen] = 0;
                    bufferlen++;
                }
                if (strdw.Length > 0)
                {
                    bTemp = encode.GetBytes(strdw);
                    buffer[ncomlen] = (byte)(bTemp.Length + 1);
                    for (int i = 0; i < bTemp.Length; i++)
                    {
                        buffer[bufferlen + i] = bTemp[i];
                    }
                    bufferlen = bufferlen + bTemp.Length;
                    buffer[bufferlen] = 0;
                    bufferlen++;
                }
                // The index is kept sorted on disk while records are written. Each new goods ID is
                // placed by binary search, and shorter codes sort first, so 99 comes before 100;
                // codes of equal length are ordered by string.CompareTo. Entries after the slot
                // are shifted back, and the new entry is written into the gap.
                if (blIndex)
                {
                    //在索引文件中二分查找插入位置，每条索引16字节：14字节编码+2字节块号
                    bTemp = new byte[14];
                    // The file itself serves as the sorted array: its length divided by 16 is the
                    // entry count.
                    nLenIndex = fsIndex.Length;
                    nIndexCount = (int)nLenIndex / 16;
                    nLoop = 0;
                    nLow = 0;
                    nHigh = nIndexCount - 1;
                    // With zero or one entries, nHigh is pinned to 0, so the first probe reads
                    // entry 0. On an empty file that read returns no bytes, bTemp stays zero and
                    // strIndex becomes empty. A non-empty code then takes the greater branch,
                    // which gives nMid 1, and the clamp below brings it back to 0.
                    if (nHigh <= nLow)
                    {
                        nHigh = nLow;
                    }
                    // nMid is the candidate slot. After the loop it means the position before
                    // which the new entry is inserted.
                    nMid = (nLow + nHigh) / 2;
                    do
                    {
                        fsIndex.Seek((long)(nMid * 16), SeekOrigin.Begin);
                        fsIndex.Read(bTemp, 0, 14);
                        strIndex = encode.GetString(bTemp);
                        strIndex = strIndex.Replace("\0", "");
                        // An equal code goes directly after the probed entry, so repeated goods
                        // IDs end up next to each other.
                        if ((strhtm.Length == strIndex.Length) && strhtm.Equals(strIndex))
                        {
                            nMid++;
                            break;
                        }
                        // The comparison uses character lengths, then string.CompareTo, which is
                        // culture-sensitive. The greater branch moves nLow up; this branch moves
                        // nHigh down.
                        if ((strhtm.Length < strIndex.Length) || ((strhtm.Length == strIndex.Length) && (strhtm.CompareTo(strIndex) < 0)))
                        {
                            if (nHigh <= nLow)
                            {
                                break;
                            }
                            nHigh = nMid - 1;
                            if (nHigh <= nLow)
                            {
                                nHigh = nLow;
                            }
                            nMid = (nLow + nHigh) / 2;
                            if (nMid > nHigh)
                            {
                                nMid = nHigh;
                            }
                        }
                        else
                        {
                            if (nHigh <= nLow)
                            {
                                nMid++;
                                break;
                            }
                            nLow = nMid + 1;
                            if (nHigh <= nLow)
                            {
                                nLow = nHigh;
                            }
                            nMid = (nLow + nHigh) / 2;
                            if (nMid < nLow)
                            {
                                nMid = nLow;
                            }
                        }
                        // The loop ends when the window closes or after as many probes as there
                        // are entries.
                        if ((nHigh < nMid) || (nMid < nLow))
                        {
                            break;
                        }
                        nLoop++;
                    } while (nLoop < nIndexCount);
                    // Clamps the slot into 0 to count, where count means append at the end.
                    if (nMid > nIndexCount)
                    {
                        nMid = nIndexCount;
                    }
                    if (nMid < 0)
                    {
                        nMid = 0;
                    }
                    //后移插入位置之后的索引
                    if (nMid * 16 < nLenIndex)
                    {
                        // Entries from the slot to the end move back 16 bytes in chunks of at most
                        // 4096. The copying starts from the end of the file, so no chunk
                        // overwrites bytes not yet read. With three entries (48 bytes) and slot 1,
                        // the first pass reads bytes 16 to 48 and writes them at 32. The next pass
                        // computes a size of 0 and stops.
                        nMovePos = nLenIndex;
                        nLoop = 0;
                        while (true)
                        {
                            if (nMovePos - nMid * 16 > 4096)
                            {
                                nTemp = 4096;
                                nMovePos = nMovePos - 4096;
                            }
                            else
                            {
                                nTemp = (int)nMovePos - nMid * 16;
                                nMovePos = nMid * 16;
                            }
                            if (nTemp <= 0)
                            {
                                break;
                            }
                            fsIndex.Seek(nMovePos, SeekOrigin.Begin);
                            fsIndex.Read(moveBuffer, 0, nTemp);
                            fsIndex.Seek(nMovePos + 16, SeekOrigin.Begin);
                            fsIndex.Write(moveBuffer, 0, nTemp);
                            nLoop++;
                        }
                    }
                    // The gap is filled with the goods ID, cut or zero-padded to 14 bytes,
                    // followed by the 2-byte block number.
                    fsIndex.Seek((long)(nMid * 16), SeekOrigin.Begin);
                    bTemp = encode.GetBytes(strhtm);
                    nTemp = Math.Min(bTemp.Length, 14);
                    fsIndex.Write(bTemp, 0, nTemp);
                    for (int i = nTemp; i < 14; i++)
                    {
                        fsIndex.WriteByte(0);
                    }
                    // The block number must be the block where the record will start, and that is
                    // decided only further down. So the same overflow test is run here in advance,
                    // giving comsize + 1 when the record will not fit in the current block.
                    nTemp = (location + bufferlen > 4096) ? comsize + 1 : comsize;
                    // Written high byte first: block 300 is stored as 1 and 44.
                    fsIndex.WriteByte((byte)(nTemp / 256));
                    fsIndex.WriteByte((byte)(nTemp % 256));
                }
                // The same 4096-byte block rule as the other files. comsize counts the blocks
                // begun, and index entries store the block each record lands in.
                if (location + bufferlen > 4096)
                {
                    // The rest of the block is filled with zeros so the record starts at the next
                    // 4096 boundary. At location 4000 with a 120-byte record, 96 zero bytes are
                    // written and the record starts at offset 4096.
                    for (int i = 0; i < 4096 - location; i++)
                    {
                        fs.WriteByte(0);
                    }
                    fs.Write(buffer, 0, bufferlen);
                    // location restarts at the record's size, because the record now opens the new
                    // block.
                    location = bufferlen;
                    comsize++;
                }
                else
                {
                    fs.Write(buffer, 0, bufferlen);
                    location = location + bufferlen;
                }
            }
            // Both streams are flushed and closed only after the last row. The returned count
            // equals the number of records written.
            fs.Flush();
            fs.Close();
            if (blIndex)
            {
                fsIndex.Flush();
                fsIndex.Close();
            }
            return dt.Rows.Count;
        }

        /// <summary>
        /// 生成商品文件、批次文件和索引文件
        /// </summary>
        public int getGoodsFileIndex(bool isLocal, string filepathname, string filePathNameIndex, string filepathnameLot)
        {
            // Writes the goods file in one pass while collecting lot and index entries in memory.
            // The collected lists are then sorted and written as the lot file and the index file,
            // whose entries point at goods-file offsets fixed during the first pass. Returns the
            // row count, -1 when no table comes back, or -2 after logging a write failure.
            DataTable dt = null;
            if (isLocal)
            {
                dt = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                dt = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            if (dt == null)
            {
                return -1;
            }
            Encoding encode = Encoding.Default;
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch { }
            FileStream fs = new FileStream(filepathname, FileMode.Create);

            bool blIndex = true;
            bool blLot = true;
            FileStream fsIndex = null;
            FileStream fsLot = null;
            List<GoodsIndex> GoodsIndexs = null;
            GoodsIndex goodsindex;
            List<GoodsLot> Goodslots = null;
            if (blIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                    {
                        File.Delete(filePathNameIndex);
                    }
                }
                catch { }
                // Only the old index file is deleted here. It is recreated after the goods file is
                // complete, because its entries hold offsets that are known only then.
                GoodsIndexs = new List<GoodsIndex>();
            }
            if (blLot)
            {
                try
                {
                    if (File.Exists(filepathnameLot))
                    {
                        File.Delete(filepathnameLot);
                    }
                }
                catch { }
                // The old lot file is removed the same way and rebuilt from Goodslots after the
                // goods file is closed.
                Goodslots = new List<GoodsLot>();
            }
            GoodsLot goodslot;
            int bufferlen = 0;
            int bm1len, BM1Start, goodsnamelen, othertotallen;
            double stockqty = 0;
            double inprice = 0;
            double outprice = 0;
            byte[] bTemp;
            // One 1024-byte buffer is reused for every record in all three files.
            byte[] buffer = new byte[1024];
            string strbm = string.Empty;
            string strhtm = string.Empty;
            string strmc = string.Empty;
            string strgg = string.Empty;
            string strdw = string.Empty;
            string strLot = string.Empty;
            string strPrDate = string.Empty;
            string strExpiDate = string.Empty;
            int namelen = 0;
            int BmLen = 0;
            int indexbm = 0;
            int location = 0;
            int comsize = 0;
            int nFlagID = 0;
            string compGoodsCode = string.Empty;
            string compLotCode = string.Empty;
            int FileIndexOld = 0;
            int FileIndex = 0;

            // Goods names are cut to namelenmax bytes, which is 36 unless defaultGoodsNameLen is
            // positive.
            int namelenmax = 36;
            if (ClsGlobal.defaultGoodsNameLen > 0)
            {
                namelenmax = ClsGlobal.defaultGoodsNameLen;
            }
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    bufferlen = 0;
                    strbm = string.Empty;
                    strhtm = string.Empty;
                    strmc = string.Empty;
                    strgg = string.Empty;
                    strdw = string.Empty;
                    strLot = string.Empty;
                    strPrDate = string.Empty;
                    strExpiDate = string.Empty;
                    // The buffer is cleared for every row so bytes from a longer previous record
                    // cannot show up in header fields left unset.
                    Array.Clear(buffer, 0, buffer.Length);
                    inprice = 0;
                    stockqty = 0;
                    outprice = 0;
                    if (dr["cbarcode"] != null)
                    {
                        strbm = dr["cbarcode"].ToString();
                        if (!isLocal)
                        {
                            strbm = strbm.Trim();
                        }
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        strhtm = dr["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            strhtm = strhtm.Trim();
                        }
                    }
                    if (dr["cbatch"] != null)
                    {
                        strLot = dr["cbatch"].ToString();
                        if (!isLocal)
                        {
                            strLot = strLot.Trim();
                        }
                    }
                    if (dr["cgoodsname"] != null)
                    {
                        strmc = dr["cgoodsname"].ToString();
                        if (!isLocal)
                        {
                            strmc = strmc.Trim();
                        }
                    }
                    if (dr["cspec"] != null)
                    {
                        strgg = dr["cspec"].ToString();
                        if (!isLocal)
                        {
                            strgg = strgg.Trim();
                        }
                    }
                    if (dr["cunits"] != null)
                    {
                        strdw = dr["cunits"].ToString();
                        if (!isLocal)
                        {
                            strdw = strdw.Trim();
                        }
                    }
                    if (dr["cProductDate"] != null)
                    {
                        strPrDate = dr["cProductDate"].ToString();
                        if (!isLocal)
                        {
                            strPrDate = strPrDate.Trim();
                        }
                    }
                    if (dr["cExpireDate"] != null)
                    {
                        strExpiDate = dr["cExpireDate"].ToString();
                        if (!isLocal)
                        {
                            strExpiDate = strExpiDate.Trim();
                        }
                    }
                    if ((dr["famount"] != null) && (dr["famount"].ToString().Length > 0))
                    {
                        stockqty = double.Parse(dr["famount"].ToString());
                        stockqty = stockqty * 100;
                    }
                    if ((dr["finprice"] != null) && (dr["finprice"].ToString().Length > 0))
                    {
                        inprice = double.Parse(dr["finprice"].ToString());
                        inprice = inprice * 100;
                    }
                    if ((dr["foutprice_1"] != null) && (dr["foutprice_1"].ToString().Length > 0))
                    {
                        outprice = double.Parse(dr["foutprice_1"].ToString());
                        outprice = outprice * 100;
                    }
                    
                    // Only adjacent rows with the same barcode and goods ID merge into one goods
                    // record. FileIndex numbers those records from 1 and is the item number that
                    // lots refer to. Rows (B1,G1,L1), (B1,G1,L2), (B2,G2) give FileIndex 1, 1, 2,
                    // and only the first and third rows write goods records.
                    if (!strbm.Equals(compGoodsCode) || !strhtm.Equals(compLotCode))
                    {
                        FileIndex++;
                    }
					// Every row with a non-empty batch adds a lot entry under the current
					// FileIndex, including rows that write no goods record. All lots of an item
					// therefore share its item number. stockqty is already in hundredths here.
					if(blLot && (strLot.Length>0)){
						goodslot = new GoodsLot(strhtm, strLot, stockqty, FileIndex, strPrDate,strExpiDate);
						Goodslots.Add(goodslot);
					}

                    if (!strbm.Equals(compGoodsCode) || !strhtm.Equals(compLotCode))
                    {
                        // Goods record header: byte 0 is 0x80 XOR (ID bytes + 1), byte 1 is
                        // barcode bytes + 1, byte 2 is name bytes + 1, and byte 3 is spec-and-unit
                        // bytes + 1. Five 4-byte big-endian integers follow: item number at 4,
                        // offset of this barcode's first record at 8, purchase price at 12, sale
                        // price at 16 and stock at 20.
                        buffer[bufferlen] = 0x80;
                        BM1Start = bufferlen;
                        buffer[bufferlen] = (byte)(buffer[bufferlen] ^ (byte)(strhtm.Length));
                        bufferlen++;
                        buffer[bufferlen] = (byte)(strbm.Length);
                        bm1len = bufferlen;
                        bufferlen++;
                        buffer[bufferlen] = (byte)(strmc.Length);
                        goodsnamelen = bufferlen;
                        bufferlen++;
						buffer[bufferlen] = (byte)(strdw.Length+strgg.Length);
                        othertotallen = bufferlen;
                        bufferlen++;

                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndex));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        // FileIndexOld holds the file offset where the current barcode's first
                        // record starts, copied from nFlagID, the running offset of the next
                        // record. It changes only when the barcode changes, so records that share
                        // a barcode but differ in goods ID all point back to the first one.
                        if (!strbm.Equals(compGoodsCode))
                        {
                            compGoodsCode = strbm;
                            FileIndexOld = nFlagID;
                        }
                        // For the first record of a barcode this value equals the record's own
                        // offset. The spill handling below relies on that equality.
                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndexOld));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(inprice));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(outprice));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(stockqty));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        if (strbm.Length > 0)
                        {
                            bTemp = encode.GetBytes(strbm);
                            // Byte 1 holds barcode bytes + 1, or stays 0 when there is no barcode.
                            buffer[bm1len] = (byte)(bTemp.Length + 1);
                            for (int i = 0; i < bTemp.Length; i++)
                            {
                                buffer[bufferlen + i] = bTemp[i];
                            }
                            bufferlen = bufferlen + bTemp.Length;
                            buffer[bufferlen] = 0;
                            bufferlen++;
                        }
                        if (strhtm.Length > 0)
                        {
                            bTemp = encode.GetBytes(strhtm);
                            buffer[BM1Start] = 0x80;
                            // The ID byte is rebuilt from the encoded length, so a multi-byte ID
                            // is described by its byte count, not its character count.
                            buffer[BM1Start] = (byte)(buffer[BM1Start] ^ (byte)(bTemp.Length + 1));
                            for (int i = 0; i < bTemp.Length; i++)
                            {
                                buffer[bufferlen + i] = bTemp[i];
                            }
                            bufferlen = bufferlen + bTemp.Length;
                            buffer[bufferlen] = 0;
                            bufferlen++;
                            // BmLen is the ID's byte length. It decides whether an index entry is
                            // made and becomes that entry's sort length.
                            BmLen = bTemp.Length;

                        }
                        else
                        {
                            BmLen = 0;
                        }

                        // A name longer than namelenmax bytes is cut byte-wise to exactly
                        // namelenmax. A 40-byte name under the default 36 is written as 36 bytes
                        // with length byte 37.
                        if (strmc.Length > 0)
                        {
                            bTemp = encode.GetBytes(strmc);
                            if (bTemp.Length > namelenmax)
                            {
                                buffer[goodsnamelen] = (byte)(namelenmax + 1);
                                for (int i = 0; i < namelenmax; i++)
                                {
                                    buffer[bufferlen + i] = bTemp[i];
                                }
                                bufferlen = bufferlen + namelenmax;
                            }
                            else
                            {
                                buffer[goodsnamelen] = (byte)(bTemp.Length + 1);
                                for (int i = 0; i < bTemp.Length; i++)
                                {
                                    buffer[bufferlen + i] = bTemp[i];
                                }
                                bufferlen = bufferlen + bTemp.Length;
                            }
                            buffer[bufferlen] = 0;
                            bufferlen++;
                        }
                        // Spec and unit are always written, joined by a tab (0x09), even when both
                        // are empty. For spec 500ml and unit box, namelen is 5 + 1 + 3 = 9 and
                        // byte 3 becomes 10.
                        bTemp = encode.GetBytes(strgg);
                        for (int i = 0; i < bTemp.Length; i++)
                        {
                            buffer[bufferlen + i] = bTemp[i];
                        }
						namelen = bTemp.Length;
                        bufferlen = bufferlen + bTemp.Length;
                        buffer[bufferlen] = 0x09;
                        bufferlen++;
						namelen++;
						bTemp = encode.GetBytes(strdw);
                        for (int i = 0; i < bTemp.Length; i++)
                        {
                            buffer[bufferlen + i] = bTemp[i];
                        }
						bufferlen = bufferlen + bTemp.Length;
                        namelen = namelen + bTemp.Length;

                        // Byte 3 is at least 2, because the tab is always present.
                        buffer[othertotallen] = (byte)(namelen + 1);
                        buffer[bufferlen] = 0;
                        bufferlen++;

                        // This pair is remembered so later adjacent rows with the same barcode and
                        // goods ID only add lots.
                        compLotCode = strhtm;
                        compGoodsCode = strbm;
                        // A record never straddles a 4096-byte block. When it would, zero padding
                        // moves it to the next block start. If it is the first record of its
                        // barcode, the back-pointer at bytes 8 to 11 is rewritten to the new
                        // start, (comsize + 1) * 4096.
                        if (location + bufferlen > 4096)
                        {
                            if (FileIndexOld == nFlagID)
                            {
                                FileIndexOld = (comsize + 1) * 4096;
                                bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndexOld));
                                buffer[8] = bTemp[3];
                                buffer[9] = bTemp[2];
                                buffer[10] = bTemp[1];
                                buffer[11] = bTemp[0];
                            }

                            for (int i = 0; i < 4096 - location; i++)
                            {
                                fs.WriteByte(0);
                            }
                            fs.Write(buffer, 0, bufferlen);
                            location = bufferlen;
                            comsize++;
                            // nFlagID is recomputed from the new block start. When comsize becomes
                            // 2, a 70-byte record sits at 8192 and the next offset is 8262.
                            nFlagID = comsize * 4096;
                            // The index entry stores the record's absolute start offset, taken
                            // after any block move, and is added only when the goods ID is
                            // non-empty.
                            if (blIndex && (BmLen > 0))
                            {
                                goodsindex = new GoodsIndex(strhtm, BmLen, nFlagID);
                                GoodsIndexs.Add(goodsindex);
                            }                            
                            nFlagID = nFlagID + bufferlen;
                        }
                        else
                        {
                            if (blIndex && (BmLen > 0))
                            {
                                goodsindex = new GoodsIndex(strhtm, BmLen, nFlagID);
                                GoodsIndexs.Add(goodsindex);
                            }
                            fs.Write(buffer, 0, bufferlen);
                            location = location + bufferlen;
                            nFlagID = nFlagID + bufferlen;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while writing the goods file is logged and ends the method with -2.
                // The finally block still closes the goods file, and neither the lot file nor the
                // index file is produced.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                return -2;

            }
            finally
            {
                fs.Flush();
                fs.Close();
            }

            // Lots are sorted by item number, then lot length, then lot text. Lots of one item
            // become adjacent, and equal lots of an item become neighbours that can be merged.
            if (blLot)
            {
                fsLot = new FileStream(filepathnameLot, FileMode.Create, FileAccess.ReadWrite);
                Goodslots.Sort(0, Goodslots.Count, new LotComparer());
                string compLotNo = string.Empty;
                // The counters restart at 0 because offsets in the lot file are counted from the
                // start of the lot file itself.
                comsize = 0;
                location = 0;
                bufferlen = 0;
                int qtyPos = 0;
                int lotLenPos;
                int nLineNum = 0;
                int nLineNumOld = 0;
                nFlagID = 0;
                FileIndexOld = 0;
                try
                {
                    // The loop runs one step past the end so the record still buffered from the
                    // last lot gets written. At i == Count the fields keep the last lot's values,
                    // and only the write branch runs. An empty list leaves an empty lot file.
                    for (int i = 0; i <= Goodslots.Count; i++)
                    {
                        if (i < Goodslots.Count)
                        {
                            strhtm = Goodslots[i].strbm;
                            strLot = Goodslots[i].strlotno;
                            nLineNum = Goodslots[i].nitemindex;
                            strPrDate = Goodslots[i].strProductDate;
                            strExpiDate = Goodslots[i].strExpireDate;
                        }

                        // A buffered lot record is written once the next entry belongs to another
                        // item or another lot. Entries with the same item and lot keep adding into
                        // it.
                        if (i == Goodslots.Count || (nLineNum != nLineNumOld) || (!strLot.Equals(compLotNo) && (compLotNo.Length > 0)))
                        {
                            // bufferlen is 0 only before the first record has been built, so
                            // nothing is written on the first pass.
                            if (bufferlen > 0)
                            {
                                if (location + bufferlen > 4096)
                                {
                                    // If the record moves to the next block and is the first lot
                                    // of its item, bytes 6 to 9, its pointer to the item's first
                                    // lot, are rewritten to the new block start.
                                    if (FileIndexOld == nFlagID)
                                    {
                                        FileIndexOld = (comsize + 1) * 4096;
                                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndexOld));
                                        buffer[6] = bTemp[3];
                                        buffer[7] = bTemp[2];
                                        buffer[8] = bTemp[1];
                                        buffer[9] = bTemp[0];
                                    }

                                    for (int k = 0; k < 4096 - location; k++)
                                    {
                                        fsLot.WriteByte(0);
                                    }
                                    fsLot.Write(buffer, 0, bufferlen);
                                    location = bufferlen;
                                    comsize++;
                                    nFlagID = comsize * 4096;
                                    // nFlagID again tracks the absolute offset of the next lot
                                    // record: block start plus this record's size.
                                    nFlagID = nFlagID + bufferlen;
                                }
                                else
                                {
                                    fsLot.Write(buffer, 0, bufferlen);
                                    location = location + bufferlen;
                                    nFlagID = nFlagID + bufferlen;
                                }
                            }
                            if (i == Goodslots.Count)
                                break;
                        }

                        // For the same item and lot as the buffered record, the quantity is added
                        // and only the field at qtyPos is rewritten. Two rows of item 3, lot L1,
                        // with 500 and 250 hundredths leave one record with 750.
                        if ((nLineNum == nLineNumOld) && (strLot.Equals(compLotNo)))
                        {
                            stockqty = stockqty + Goodslots[i].nstockqty;
                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(stockqty));
                            buffer[qtyPos] = bTemp[3];
                            buffer[qtyPos + 1] = bTemp[2];
                            buffer[qtyPos + 2] = bTemp[1];
                            buffer[qtyPos + 3] = bTemp[0];
                        }
                        else
                        {
                            // A new lot record starts from a cleared buffer.
                            bufferlen = 0;
                            stockqty = 0;
                            Array.Clear(buffer, 0, buffer.Length);
                            // Lot record layout: 0xD0, a text length byte, then three 4-byte
                            // big-endian values: item number at 2, offset of the item's first lot
                            // record at 6, and quantity at 10. The text follows from byte 14.
                            buffer[bufferlen] = 0xD0;
                            bufferlen++;
                            buffer[bufferlen] = (byte)(strLot.Length);
                            lotLenPos = bufferlen;
                            bufferlen++;
                            // FileIndexOld moves only when the item changes, so every lot record
                            // of one item carries the offset where that item's first lot record
                            // starts.
                            if (nLineNum != nLineNumOld)
                            {
                                FileIndexOld = nFlagID;
                            }
                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(nLineNum));
                            buffer[bufferlen] = bTemp[3];
                            buffer[bufferlen + 1] = bTemp[2];
                            buffer[bufferlen + 2] = bTemp[1];
                            buffer[bufferlen + 3] = bTemp[0];
                            bufferlen = bufferlen + 4;

                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndexOld));
                            buffer[bufferlen] = bTemp[3];
                            buffer[bufferlen + 1] = bTemp[2];
                            buffer[bufferlen + 2] = bTemp[1];
                            buffer[bufferlen + 3] = bTemp[0];
                            bufferlen = bufferlen + 4;

                            // qtyPos is remembered so merged quantities can overwrite this field
                            // in place.
                            qtyPos = bufferlen;
                            stockqty = Goodslots[i].nstockqty;
                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(stockqty));
                            buffer[bufferlen] = bTemp[3];
                            buffer[bufferlen + 1] = bTemp[2];
                            buffer[bufferlen + 2] = bTemp[1];
                            buffer[bufferlen + 3] = bTemp[0];
                            bufferlen = bufferlen + 4;

                            // The text is lot, tab, production date, tab, expiry date, then 0. The
                            // length byte counts all of it, including the 0: lot L1 with both
                            // dates empty gives 2 + 1 + 1 + 1 = 5.
                            bTemp = encode.GetBytes(strLot);
                            for (int j = 0; j < bTemp.Length; j++)
                            {
                                buffer[bufferlen + j] = bTemp[j];
                            }
                            namelen = bTemp.Length;
                            bufferlen = bufferlen + bTemp.Length;
                            buffer[bufferlen] = 0x09;
                            bufferlen++;
                            namelen++;
                            bTemp = encode.GetBytes(strPrDate);
                            if (bTemp.Length != 0)
                            {
                                for (int j = 0; j < bTemp.Length; j++)
                                {
                                    buffer[bufferlen + j] = bTemp[j];
                                }
                                namelen = namelen + bTemp.Length;
                                bufferlen = bufferlen + bTemp.Length;
                            }
                            buffer[bufferlen] = 0x09;
                            bufferlen++;
                            namelen++;
                            bTemp = encode.GetBytes(strExpiDate);
                            if (bTemp.Length != 0)
                            {
                                for (int j = 0; j < bTemp.Length; j++)
                                {
                                    buffer[bufferlen + j] = bTemp[j];
                                }
                                namelen = namelen + bTemp.Length;
                                bufferlen = bufferlen + bTemp.Length;
                            }
                            buffer[bufferlen] = 0;
                            namelen++;
                            bufferlen++;
                            buffer[lotLenPos] = (byte)(namelen);
                            compLotNo = strLot;
                            nLineNumOld = nLineNum;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure here also returns -2 after logging. The goods file is already
                    // complete, but no index file is written.
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    fsLot.Flush();
                    fsLot.Close();
                }
            }
            if (blIndex)
            {
                // The index file groups GoodsIndex entries by goods ID after sorting them. Each
                // group is 0xC0 XOR (ID bytes + 1), a count byte, the ID bytes with a 0, then one
                // 4-byte big-endian goods-file offset per record with that ID. ID A12 found at
                // offsets 0 and 60 gives 0xC4, 2, three ID bytes, 0, then 0 and 0x3C, 14 bytes in
                // all.
                fsIndex = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);
                GoodsIndexs.Sort(0, GoodsIndexs.Count, new InexComparer());
                compGoodsCode = string.Empty;
                comsize = 0;
                location = 0;
                bufferlen = 0;
                indexbm = 0;
                // countPos points at the count byte of the group being built. That byte is
                // rewritten to indexbm + 1 each time another offset joins the group.
                int countPos = 1;
                try
                {
                    for (int i = 0; i <= GoodsIndexs.Count; i++)
                    {
                        if (i < GoodsIndexs.Count)
                        {
                            strhtm = GoodsIndexs[i].strGoodsNum;
                        }

                        // A group is written when the ID changes or the list ends. The first entry
                        // writes nothing, because compGoodsCode is still empty.
                        if (i == GoodsIndexs.Count || (!strhtm.Equals(compGoodsCode) && (compGoodsCode.Length > 0)))
                        {
                            if (bufferlen > 0)
                            {
                                // Index groups follow the same rule of never crossing a 4096-byte
                                // boundary, padding with zeros when one would.
                                if (location + bufferlen > 4096)
                                {
                                    for (int j = 0; j < 4096 - location; j++)
                                    {
                                        fsIndex.WriteByte(0);
                                    }
                                    fsIndex.Write(buffer, 0, bufferlen);
                                    location = bufferlen;
                                    comsize++;                                    
                                }
                                else
                                {
                                    fsIndex.Write(buffer, 0, bufferlen);
                                    location = location + bufferlen;                                    
                                }
                            }
                            if (i == GoodsIndexs.Count)
                                break;
                        }
                        // Sorting put equal IDs next to each other, so a match with the previous
                        // ID only appends another offset.
                        if (strhtm.Equals(compGoodsCode))
                        {
                            buffer[countPos] = (byte)(indexbm + 1);
                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(GoodsIndexs[i].nIndex));
                            buffer[bufferlen + 0] = bTemp[3];
                            buffer[bufferlen + 1] = bTemp[2];
                            buffer[bufferlen + 2] = bTemp[1];
                            buffer[bufferlen + 3] = bTemp[0];
                            bufferlen = bufferlen + 4;
                            indexbm++;
                        }
                        else
                        {
                            // A new ID starts a fresh group in a cleared buffer.
                            bufferlen = 0;
                            indexbm = 0;
                            Array.Clear(buffer, 0, buffer.Length);
                            buffer[bufferlen] = 0xC0;
                            BM1Start = bufferlen;
                            buffer[bufferlen] = (byte)(buffer[bufferlen] ^ (byte)(strhtm.Length));
                            bufferlen++;
                            buffer[bufferlen] = 1;
                            countPos = bufferlen;
                            bufferlen++;
                            bTemp = encode.GetBytes(strhtm);                            
                            buffer[BM1Start] = 0xC0;                           
                            buffer[BM1Start] = (byte)(buffer[BM1Start] ^ (byte)(bTemp.Length+1));
                            for (int j = 0; j < bTemp.Length; j++)
                            {
                                buffer[bufferlen + j] = bTemp[j];
                            }
                            bufferlen = bufferlen + bTemp.Length;
                            buffer[bufferlen] = 0;
                            bufferlen++;
                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(GoodsIndexs[i].nIndex));
                            buffer[bufferlen + 0] = bTemp[3];
                            buffer[bufferlen + 1] = bTemp[2];
                            buffer[bufferlen + 2] = bTemp[1];
                            buffer[bufferlen + 3] = bTemp[0];
                            bufferlen = bufferlen + 4;
                            indexbm++;
                            compGoodsCode = strhtm;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    fsIndex.Flush();
                    fsIndex.Close();
                }
            }
            // Reached only when all three files were written. The count is the number of goods
            // rows read, not the number of records written.
            return dt.Rows.Count;
        }

        /// <summary>
        /// 生成商品文件、批次文件和索引文件，名称按显示编码写入
        /// </summary>
        public int getGoodsFileIndex3(bool isLocal, string filepathname, string filePathNameIndex, string filepathnameLot)
        {
            // Produces the same three files as getGoodsFileIndex, with these changes. Byte 0 of a
            // goods record starts from a remark flag instead of a fixed 0x80, and a second sale
            // price adds a 4-byte field. The number of decimals is configurable, dates can lose
            // their hyphens, and name, spec and unit use a display encoding. The index file is
            // created but left empty when defaultCustomer is S7433TOOL.
            DataTable dt = null;
            if (isLocal)
            {
                dt = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                dt = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            if (dt == null)
            {
                return -1;
            }
            Encoding encode = Encoding.Default;
            // Logs which default encoding will be used for barcode, goods ID and lot bytes.
            ClsFormInfo2.LogInfo("encoding:" + encode.WebName + "  " + encode.EncodingName);
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch { }
            FileStream fs = new FileStream(filepathname, FileMode.Create);

            bool blIndex = true;
            bool blLot = true;
            FileStream fsIndex = null;
            FileStream fsLot = null;
            List<GoodsIndex> GoodsIndexs = null;
            GoodsIndex goodsindex;
            List<GoodsLot> Goodslots = null;
            if (blIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                    {
                        File.Delete(filePathNameIndex);
                    }
                }
                catch { }
                GoodsIndexs = new List<GoodsIndex>();
            }
            if (blLot)
            {
                try
                {
                    if (File.Exists(filepathnameLot))
                    {
                        File.Delete(filepathnameLot);
                    }
                }
                catch { }
                Goodslots = new List<GoodsLot>();
            }
            GoodsLot goodslot;
            int bufferlen = 0;
            int bm1len, BM1Start, goodsnamelen, othertotallen;
            double stockqty = 0;
            double inprice = 0;
            double outprice = 0;
            double outPrice2 = 0;
            byte[] bTemp;
            // The same reused 1024-byte buffer as in getGoodsFileIndex. A name cap of 60 still
            // leaves room for a full record.
            byte[] buffer = new byte[1024];
            string strbm = string.Empty;
            string strhtm = string.Empty;
            string strmc = string.Empty;
            string strgg = string.Empty;
            string strdw = string.Empty;
            string strLot = string.Empty;
            string strPrDate = string.Empty;
            string strExpiDate = string.Empty;
            string strRemark = string.Empty;
            int nRemarkInt = 0;
            int namelen = 0;
            int BmLen = 0;
            int indexbm = 0;
            int location = 0;
            int comsize = 0;
            int nFlagID = 0;
            string compGoodsCode = string.Empty;
            string compLotCode = string.Empty;
            int FileIndexOld = 0;
            int FileIndex = 0;

            int namelenmax = 36;
            if (ClsGlobal.defaultGoodsNameLen > 0)
            {
                namelenmax = ClsGlobal.defaultGoodsNameLen;
            }
          
            // Name, spec and unit use displayEncode. A defaultLocalLanguage other than "default"
            // selects that encoding by name and fixes the name cap at 60, overriding
            // defaultGoodsNameLen. Otherwise languagetype 2 selects GBK, and anything else keeps
            // the default. An unrecognised name makes Encoding.GetEncoding throw.
            Encoding displayEncode = Encoding.Default;
            if (!ClsGlobal.defaultLocalLanguage.Equals("default"))
            {
                namelenmax = 60;
                displayEncode = Encoding.GetEncoding(ClsGlobal.defaultLocalLanguage);
            }
            else if (ClsGlobal.languagetype == 2)
            {
                displayEncode = Encoding.GetEncoding("GBK");
            }

            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    bufferlen = 0;
                    strbm = string.Empty;
                    strhtm = string.Empty;
                    strmc = string.Empty;
                    strgg = string.Empty;
                    strdw = string.Empty;
                    strLot = string.Empty;
                    strPrDate = string.Empty;
                    strExpiDate = string.Empty;
                    strRemark = string.Empty;
                    Array.Clear(buffer, 0, buffer.Length);
                    stockqty = 0;
                    inprice = 0;
                    outprice = 0;
					outPrice2 = 0;
                    if (dr["cbarcode"] != null)
                    {
                        strbm = dr["cbarcode"].ToString();
                        if (!isLocal)
                        {
                            strbm = strbm.Trim();
                        }
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        strhtm = dr["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            strhtm = strhtm.Trim();
                        }
                    }
                    if (dr["cbatch"] != null)
                    {
                        strLot = dr["cbatch"].ToString();
                        if (!isLocal)
                        {
                            strLot = strLot.Trim();
                        }
                    }
                    if (dr["cgoodsname"] != null)
                    {
                        strmc = dr["cgoodsname"].ToString();
                        if (!isLocal)
                        {
                            strmc = strmc.Trim();
                        }
                    }
                    if (dr["cspec"] != null)
                    {
                        strgg = dr["cspec"].ToString();
                        if (!isLocal)
                        {
                            strgg = strgg.Trim();
                        }
                    }
                    if (dr["cunits"] != null)
                    {
                        strdw = dr["cunits"].ToString();
                        if (!isLocal)
                        {
                            strdw = strdw.Trim();
                        }
                    }
                    if (dr["cProductDate"] != null)
                    {
                        strPrDate = dr["cProductDate"].ToString();
                        if (!isLocal)
                        {
                            strPrDate = strPrDate.Trim();
                        }
						// With ProcessLotDateLine set, hyphens are stripped from both dates before
						// they reach the lot list.
						if(ClsGlobal.ProcessLotDateLine){
							strPrDate = strPrDate.Replace("-","");
						}
                    }
                    if (dr["cExpireDate"] != null)
                    {
                        strExpiDate = dr["cExpireDate"].ToString();
                        if (!isLocal)
                        {
                            strExpiDate = strExpiDate.Trim();
                        }
						if(ClsGlobal.ProcessLotDateLine){
							strExpiDate = strExpiDate.Replace("-","");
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

                    // With defaultCustomer DELIVERY the flag follows the remark: 128 for exactly
                    // "1", 0 otherwise. Every other customer gets 128, which gives the same fixed
                    // 0x80 as getGoodsFileIndex.
                    if (ClsGlobal.defaultCustomer.Equals("DELIVERY"))
                    {
                        if (strRemark.Equals("1"))
                        {
                            nRemarkInt = 1;
                        }
                        else
                        {
                            nRemarkInt = 0;
                        }
                    }
                    else
                    {
                        nRemarkInt = 1;
                    }
                    nRemarkInt *= 128;

                    if ((dr["famount"] != null) && (dr["famount"].ToString().Length > 0))
                    {
                        stockqty = double.Parse(dr["famount"].ToString());
                        // Stock is scaled by 10 to the power of defaultNumberDownQty, or by 100
                        // when that setting is 0 or less. Stock 2.5 with 3 places becomes 2500.
                        // The result must fit an Int32 after rounding.
                        if (ClsGlobal.defaultNumberDownQty <= 0)
                        {
                            stockqty = stockqty * 100;
                        }
                        else
                        {
                            stockqty = stockqty * Math.Pow(10,ClsGlobal.defaultNumberDownQty);
                        }
                       
                    }
                    // Prices use defaultNumberDownPrice the same way: a price of 1.5 with 3 places
                    // becomes 1500.
                    if ((dr["finprice"] != null) && (dr["finprice"].ToString().Length > 0))
                    {
                        inprice = double.Parse(dr["finprice"].ToString());
                        if (ClsGlobal.defaultNumberDownPrice <= 0)
                        {
                            inprice = inprice * 100;
                        }
                        else
                        {
                            inprice = inprice * Math.Pow(10, ClsGlobal.defaultNumberDownPrice);
                        }
                    }
                    if ((dr["foutprice_1"] != null) && (dr["foutprice_1"].ToString().Length > 0))
                    {
                        outprice = double.Parse(dr["foutprice_1"].ToString());
                        if (ClsGlobal.defaultNumberDownPrice <= 0)
                        {
                            outprice = outprice * 100;
                        }
                        else
                        {
                            outprice = outprice * Math.Pow(10, ClsGlobal.defaultNumberDownPrice);
                        }
                    }
                    // The second sale price is scaled like the other prices and has its own field
                    // in the record.
                    if ((dr["foutprice_2"] != null) && (dr["foutprice_2"].ToString().Length > 0))
                    {
                        outPrice2 = double.Parse(dr["foutprice_2"].ToString());
                        if (ClsGlobal.defaultNumberDownPrice <= 0)
                        {
                            outPrice2 = outPrice2 * 100;
                        }
                        else
                        {
                            outPrice2 = outPrice2 * Math.Pow(10, ClsGlobal.defaultNumberDownPrice);
                        }
                    }

                    // Same grouping of adjacent rows into goods records and item numbers as in
                    // getGoodsFileIndex.
                    if (!strbm.Equals(compGoodsCode) || !strhtm.Equals(compLotCode))
                    {
                        FileIndex++;
                    }
                    if (blLot && (strLot.Length > 0))
                    {
                        goodslot = new GoodsLot(strhtm, strLot, stockqty, FileIndex, strPrDate, strExpiDate);
                        Goodslots.Add(goodslot);
                    }
                    if (!strbm.Equals(compGoodsCode) || !strhtm.Equals(compLotCode))
                    {
                        // Byte 0 is the remark flag XOR the ID length. Flag 128 with a 5-byte ID
                        // gives 0x86; flag 0 gives a plain 6. The integer fields are the item
                        // number at 4, the first-record offset at 8, the purchase price at 12, the
                        // sale prices at 16 and 20, and stock at 24.
                        buffer[bufferlen] = (byte)(nRemarkInt);
                        BM1Start = bufferlen;
                        buffer[bufferlen] = (byte)(buffer[bufferlen] ^ (byte)(strhtm.Length));
                        bufferlen++;
                        buffer[bufferlen] = (byte)(strbm.Length);
                        bm1len = bufferlen;
                        bufferlen++;
                        buffer[bufferlen] = (byte)(strmc.Length);
                        goodsnamelen = bufferlen;
                        bufferlen++;
						buffer[bufferlen] = (byte)(strdw.Length+strgg.Length);
                        othertotallen = bufferlen;
                        bufferlen++;

                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndex));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        if (!strbm.Equals(compGoodsCode))
                        {
                            compGoodsCode = strbm;
                            FileIndexOld = nFlagID;
                        }
                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndexOld));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(inprice));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(outprice));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        // This extra field moves stock to offset 24, so readers of this format
                        // expect 28 bytes before the text.
                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(outPrice2));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(stockqty));
                        buffer[bufferlen] = bTemp[3];
                        buffer[bufferlen + 1] = bTemp[2];
                        buffer[bufferlen + 2] = bTemp[1];
                        buffer[bufferlen + 3] = bTemp[0];
                        bufferlen = bufferlen + 4;

                        if (strbm.Length > 0)
                        {
                            bTemp = encode.GetBytes(strbm);
                            buffer[bm1len] = (byte)(bTemp.Length + 1);
                            for (int i = 0; i < bTemp.Length; i++)
                            {
                                buffer[bufferlen + i] = bTemp[i];
                            }
                            bufferlen = bufferlen + bTemp.Length;
                            buffer[bufferlen] = 0;
                            bufferlen++;
                        }
                        if (strhtm.Length > 0)
                        {
                            bTemp = encode.GetBytes(strhtm);
                            buffer[BM1Start] = (byte)(nRemarkInt);
                            buffer[BM1Start] = (byte)(buffer[BM1Start] ^ (byte)(bTemp.Length + 1));
                            for (int i = 0; i < bTemp.Length; i++)
                            {
                                buffer[bufferlen + i] = bTemp[i];
                            }
                            bufferlen = bufferlen + bTemp.Length;
                            buffer[bufferlen] = 0;
                            bufferlen++;
                            // BmLen is still counted in the default encoding, because the ID is
                            // written that way.
                            BmLen = bTemp.Length;

                        }
                        else
                        {
                            BmLen = 0;
                        }

                        if (strmc.Length > 0)
                        {
                            // Name bytes and the namelenmax cut are counted in the display
                            // encoding, so with a multi-byte encoding fewer characters fit under
                            // the cap.
                            bTemp = displayEncode.GetBytes(strmc);
                            if (bTemp.Length > namelenmax)
                            {
                                buffer[goodsnamelen] = (byte)(namelenmax + 1);
                                for (int i = 0; i < namelenmax; i++)
                                {
                                    buffer[bufferlen + i] = bTemp[i];
                                }
                                bufferlen = bufferlen + namelenmax;
                            }
                            else
                            {
                                buffer[goodsnamelen] = (byte)(bTemp.Length + 1);
                                for (int i = 0; i < bTemp.Length; i++)
                                {
                                    buffer[bufferlen + i] = bTemp[i];
                                }
                                bufferlen = bufferlen + bTemp.Length;
                            }
                            buffer[bufferlen] = 0;
                            bufferlen++;
                        }
                        // Spec and unit are written in the display encoding too, joined by a tab,
                        // and byte 3 counts their display-encoded bytes.
                        bTemp = displayEncode.GetBytes(strgg);
                        for (int i = 0; i < bTemp.Length; i++)
                        {
                            buffer[bufferlen + i] = bTemp[i];
                        }
						namelen = bTemp.Length;
                        bufferlen = bufferlen + bTemp.Length;
                        buffer[bufferlen] = 0x09;
                        bufferlen++;
						namelen++;
						bTemp = displayEncode.GetBytes(strdw);
						for (int i = 0; i < bTemp.Length; i++)
						{
							buffer[bufferlen + i] = bTemp[i];
						}
						bufferlen = bufferlen + bTemp.Length;
						namelen = namelen + bTemp.Length;
						buffer[othertotallen] = (byte)(namelen + 1);
						buffer[bufferlen] = 0;
						bufferlen++;
						
						compLotCode = strhtm;
						compGoodsCode = strbm;
						// Block spill handling matches getGoodsFileIndex. Bytes 8 to 11 still hold
						// the first-record offset, because the extra price comes later in the
						// record.
						if (location + bufferlen > 4096)
						{
							if (FileIndexOld == nFlagID)
							{
								FileIndexOld = (comsize + 1) * 4096;
								bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndexOld));
								buffer[8] = bTemp[3];
								buffer[9] = bTemp[2];
								buffer[10] = bTemp[1];
								buffer[11] = bTemp[0];
							}

							for (int i = 0; i < 4096 - location; i++)
							{
								fs.WriteByte(0);
							}
							fs.Write(buffer, 0, bufferlen);
							location = bufferlen;
							comsize++;
							nFlagID = comsize * 4096;
							if (blIndex && (BmLen > 0))
							{
								goodsindex = new GoodsIndex(strhtm, BmLen, nFlagID);
								GoodsIndexs.Add(goodsindex);
							}                            
							nFlagID = nFlagID + bufferlen;
						}
						else
						{
							if (blIndex && (BmLen > 0))
							{
								goodsindex = new GoodsIndex(strhtm, BmLen, nFlagID);
								GoodsIndexs.Add(goodsindex);
							}
							fs.Write(buffer, 0, bufferlen);
							location = location + bufferlen;
							nFlagID = nFlagID + bufferlen;
						}
                    }
                }
            }
            catch (Exception ex)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                return -2;

            }
            finally
            {
                fs.Flush();
                fs.Close();
            }

            if (blLot)
            {
                // The lot file is written exactly as in getGoodsFileIndex. Its dates are the
                // hyphen-stripped ones when ProcessLotDateLine is set, and its text uses the
                // default encoding, not displayEncode.
                fsLot = new FileStream(filepathnameLot, FileMode.Create, FileAccess.ReadWrite);
                Goodslots.Sort(0, Goodslots.Count, new LotComparer());
                string compLotNo = string.Empty;
                comsize = 0;
                location = 0;
                bufferlen = 0;
                int qtyPos = 0;
                int lotLenPos;
                int nLineNum = 0;
                int nLineNumOld = 0;
                nFlagID = 0;
                FileIndexOld = 0;
                try
                {
                    // As before, one extra pass flushes the last buffered lot record.
                    for (int i = 0; i <= Goodslots.Count; i++)
                    {
                        if (i < Goodslots.Count)
                        {
                            strhtm = Goodslots[i].strbm;
                            strLot = Goodslots[i].strlotno;
                            nLineNum = Goodslots[i].nitemindex;
                            strPrDate = Goodslots[i].strProductDate;
                            strExpiDate = Goodslots[i].strExpireDate;
                        }

                        if (i == Goodslots.Count || (nLineNum != nLineNumOld) || (!strLot.Equals(compLotNo) && (compLotNo.Length > 0)))
                        {
                            if (bufferlen > 0)
                            {
                                if (location + bufferlen > 4096)
                                {
                                    if (FileIndexOld == nFlagID)
                                    {
                                        FileIndexOld = (comsize + 1) * 4096;
                                        bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndexOld));
                                        buffer[6] = bTemp[3];
                                        buffer[7] = bTemp[2];
                                        buffer[8] = bTemp[1];
                                        buffer[9] = bTemp[0];
                                    }

                                    for (int k = 0; k < 4096 - location; k++)
                                    {
                                        fsLot.WriteByte(0);
                                    }
                                    fsLot.Write(buffer, 0, bufferlen);
                                    location = bufferlen;
                                    comsize++;
                                    nFlagID = comsize * 4096;
                                    nFlagID = nFlagID + bufferlen;
                                }
                                else
                                {
                                    fsLot.Write(buffer, 0, bufferlen);
                                    location = location + bufferlen;
                                    nFlagID = nFlagID + bufferlen;
                                }
                            }
                            if (i == Goodslots.Count)
                                break;
                        }

                        if ((nLineNum == nLineNumOld) && (strLot.Equals(compLotNo)))
                        {
                            stockqty = stockqty + Goodslots[i].nstockqty;
                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(stockqty));
                            buffer[qtyPos] = bTemp[3];
                            buffer[qtyPos + 1] = bTemp[2];
                            buffer[qtyPos + 2] = bTemp[1];
                            buffer[qtyPos + 3] = bTemp[0];
                        }
                        else
                        {
                            bufferlen = 0;
                            stockqty = 0;
                            Array.Clear(buffer, 0, buffer.Length);
                            buffer[bufferlen] = 0xD0;
                            bufferlen++;
                            buffer[bufferlen] = (byte)(strLot.Length);
                            lotLenPos = bufferlen;
                            bufferlen++;
                            if (nLineNum != nLineNumOld)
                            {
                                FileIndexOld = nFlagID;
                            }
                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(nLineNum));
                            buffer[bufferlen] = bTemp[3];
                            buffer[bufferlen + 1] = bTemp[2];
                            buffer[bufferlen + 2] = bTemp[1];
                            buffer[bufferlen + 3] = bTemp[0];
                            bufferlen = bufferlen + 4;

                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(FileIndexOld));
                            buffer[bufferlen] = bTemp[3];
                            buffer[bufferlen + 1] = bTemp[2];
                            buffer[bufferlen + 2] = bTemp[1];
                            buffer[bufferlen + 3] = bTemp[0];
                            bufferlen = bufferlen + 4;

                            qtyPos = bufferlen;
                            stockqty = Goodslots[i].nstockqty;
                            bTemp = BitConverter.GetBytes(System.Convert.ToInt32(stockqty));
                            buffer[bufferlen] = bTemp[3];
                            buffer[bufferlen + 1] = bTemp[2];
                            buffer[bufferlen + 2] = bTemp[1];
                            buffer[bufferlen + 3] = bTemp[0];
                            bufferlen = bufferlen + 4;

                            bTemp = encode.GetBytes(strLot);
                            for (int j = 0; j < bTemp.Length; j++)
                            {
                                buffer[bufferlen + j] = bTemp[j];
                            }
                            namelen = bTemp.Length;
                            bufferlen = bufferlen + bTemp.Length;
                            buffer[bufferlen] = 0x09;
                            bufferlen++;
                            namelen++;
                            bTemp = encode.GetBytes(strPrDate);
                            if (bTemp.Length != 0)
                            {
                                for (int j = 0; j < bTemp.Length; j++)
                                {
                                    buffer[bufferlen + j] = bTemp[j];
                                }
                                namelen = namelen + bTemp.Length;
                                bufferlen = bufferlen + bTemp.Length;
                            }
                            buffer[bufferlen] = 0x09;
                            bufferlen++;
                            namelen++;
                            bTemp = encode.GetBytes(strExpiDate);
                            if (bTemp.Length != 0)
                            {
                                for (int j = 0; j < bTemp.Length; j++)
                                {
                                    buffer[bufferlen + j] = bTemp[j];
                                }
                                namelen = namelen + bTemp.Length;
                                bufferlen = bufferlen + bTemp.Length;
                            }
                            buffer[bufferlen] = 0;
                            namelen++;
                            bufferlen++;
                            buffer[lotLenPos] = (byte)(namelen);
                            compLotNo = strLot;
                            nLineNumOld = nLineNum;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    fsLot.Flush();
                    fsLot.Close();
                }
            }
            if (blIndex)
            {
                // The index file is recreated here in every case, so an old index never survives,
                // even when its content is skipped below.
                fsIndex = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);
                GoodsIndexs.Sort(0, GoodsIndexs.Count, new InexComparer());
                compGoodsCode = string.Empty;
                comsize = 0;
                location = 0;
                bufferlen = 0;
                indexbm = 0;
                int countPos = 1;
                try
                {
					// For defaultCustomer S7433TOOL the loop is skipped, so the new index file
					// stays empty. Every other customer gets the grouped index exactly as in
					// getGoodsFileIndex.
					if (!ClsGlobal.defaultCustomer.Equals("S7433TOOL"))
					{
						for (int i = 0; i <= GoodsIndexs.Count; i++)
						{
							if (i < GoodsIndexs.Count)
							{
								strhtm = GoodsIndexs[i].strGoodsNum;
							}

							if (i == GoodsIndexs.Count || (!strhtm.Equals(compGoodsCode) && (compGoodsCode.Length > 0)))
							{
								if (bufferlen > 0)
								{
									if (location + bufferlen > 4096)
									{
										for (int j = 0; j < 4096 - location; j++)
										{
											fsIndex.WriteByte(0);
										}
										fsIndex.Write(buffer, 0, bufferlen);
										location = bufferlen;
										comsize++;                                    
									}
									else
									{
										fsIndex.Write(buffer, 0, bufferlen);
										location = location + bufferlen;                                    
									}
								}
								if (i == GoodsIndexs.Count)
									break;
							}
							if (strhtm.Equals(compGoodsCode))
							{
								buffer[countPos] = (byte)(indexbm + 1);
								bTemp = BitConverter.GetBytes(System.Convert.ToInt32(GoodsIndexs[i].nIndex));
								buffer[bufferlen + 0] = bTemp[3];
								buffer[bufferlen + 1] = bTemp[2];
								buffer[bufferlen + 2] = bTemp[1];
								buffer[bufferlen + 3] = bTemp[0];
								bufferlen = bufferlen + 4;
								indexbm++;
							}
							else
							{
								bufferlen = 0;
								indexbm = 0;
								Array.Clear(buffer, 0, buffer.Length);
								buffer[bufferlen] = 0xC0;
								BM1Start = bufferlen;
								buffer[bufferlen] = (byte)(buffer[bufferlen] ^ (byte)(strhtm.Length));
								bufferlen++;
								buffer[bufferlen] = 1;
								countPos = bufferlen;
								bufferlen++;
								bTemp = encode.GetBytes(strhtm);                            
								buffer[BM1Start] = 0xC0;                           
								buffer[BM1Start] = (byte)(buffer[BM1Start] ^ (byte)(bTemp.Length + 1));
								for (int j = 0; j < bTemp.Length; j++)
								{
									buffer[bufferlen + j] = bTemp[j];
								}
								bufferlen = bufferlen + bTemp.Length;
								buffer[bufferlen] = 0;
								bufferlen++;
								bTemp = BitConverter.GetBytes(System.Convert.ToInt32(GoodsIndexs[i].nIndex));
								buffer[bufferlen + 0] = bTemp[3];
								buffer[bufferlen + 1] = bTemp[2];
								buffer[bufferlen + 2] = bTemp[1];
								buffer[bufferlen + 3] = bTemp[0];
								bufferlen = bufferlen + 4;
								indexbm++;
								compGoodsCode = strhtm;
							}
						}
					}
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    fsIndex.Flush();
                    fsIndex.Close();
                }
            }
            return dt.Rows.Count;
        }
        /// <summary>
        /// X7 基础资料传到PDA
        /// </summary>
        public DataTable get_BaseDatas(string filetype, bool isLocal)
        {
            // Fetches the base data table for filetype, with every other filter empty, from the
            // local data or through getDBDatasinfoData. Any exception is logged and turned into a
            // null result, so callers must treat null as failure. TimeMark is logged as well and
            // is empty here.
            string TimeMark = string.Empty;
            try
            {
                DataTable dt = null;
                if (isLocal)
                {
                    dt = getDatasinfoData(filetype, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    dt = getDBDatasinfoData(filetype, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                return dt;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(TimeMark);
            }
            finally
            {
            }
            return null;
        }

        #region deal with goodsfile
        /// <summary>
        /// One pending index entry: the goods ID, its encoded byte length and the absolute
        /// goods-file offset of the record. The constructor takes the length before the offset.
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
        /// Orders index entries by ID byte length, then by string.CompareTo, so 99 sorts before 100
        /// and 100 before 101. The index writer relies on this order to bring equal IDs together.
        /// </summary>
        private class InexComparer : IComparer<GoodsIndex>
        {
            #region IComparer<GoodsIndex> 成员

            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                if (x.nLen == y.nLen)
                {
                    // Equal lengths fall back to culture-sensitive string comparison. Only the
                    // sign of the result matters to the sort.
                    return (x.strGoodsNum.CompareTo(y.strGoodsNum));
                }
                else
                {
                    return (x.nLen - y.nLen);
                }
            }

            #endregion
        }

        /// <summary>
        /// One lot occurrence collected from a goods row: goods ID, lot number, scaled stock, the
        /// item number shared with its goods record, and its dates. nbmlen and nlotlen are
        /// character counts taken in the constructor.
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
            public GoodsLot(string bm, string lotno, double stockqty, int itemindex, string productDate, string ExpireDate)
            {
                strbm = bm;
                strlotno = lotno;
                nbmlen = bm.Length;
                nlotlen = strlotno.Length;
                nitemindex = itemindex;
                nstockqty = stockqty;
                strProductDate = productDate;
                strExpireDate = ExpireDate;
            }
        }
        private class LotComparer : IComparer<GoodsLot>
        {
            #region IComparer<GoodsLot> 成员

            /// <summary>
            /// Sorts by item number, then lot character length, then lot text, so the lot writer
            /// can merge equal lots and detect item changes by comparing neighbours. For one item,
            /// lots 9, 10 and 11 sort as 9, 10, 11, not as 10, 11, 9.
            /// </summary>
            public int Compare(GoodsLot x, GoodsLot y)
            {
                if (x.nitemindex == y.nitemindex)
                {
                    if (x.nlotlen == y.nlotlen)
                    {
                        return (x.strlotno.CompareTo(y.strlotno));
                    }
                    else
                    {
                        return (x.nlotlen - y.nlotlen);
                    }
                }
                else
                {
                    // Item numbers are small positive counters, so their difference gives the
                    // required sign.
                    return (x.nitemindex - y.nitemindex);
                }
            }

            #endregion
        }
        #endregion
    }
}
