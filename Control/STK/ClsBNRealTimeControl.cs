/*
 * Decodes byte packets from a device and builds byte replies from database rows. AnalyseData2
 * unpacks an upload record into barcode, lot, date, bill, price and quantity fields and writes a
 * reply header into SendData. AnalyseQueryData unpacks a query request into a command code, a
 * record number and a search key. The getcon* methods turn those codes and keys into DataTables.
 * getGoodChar, getDetailChar and getBadBillInfo then write one record at a time into a
 * caller-owned buffer and return the next free offset, so replies are built by chaining their
 * return values.
 */
using System;
using System.Text;
using System.Data;

namespace Control.STK
{
    /// <summary>
    /// Every member is static and the class keeps no fields, so calls share no state beyond the
    /// buffers and ref arguments passed in.
    /// </summary>
    public class ClsBNRealTimeControl:ClsCOMMonitorControl
    {

        /// <summary>
        /// Reads a fixed header, a 2-byte serial, 6 time bytes, two 4-byte amounts, then up to five
        /// variable-length strings. It fills the ref outputs and returns true, or returns false
        /// after logging if any step throws. A common cause is a packet shorter than its own length
        /// bytes claim.
        /// </summary>
        public static bool AnalyseData2(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData,
                                        ref string barcode, ref string lotno, ref string productDate, ref string expireDate,
                                        ref string selfID, ref string BillNo, ref double qty, ref double price,
                                        ref int nType, ref int nChannel, ref uint nSerial, ref string cOPTime, ref string cmachine,
                                        ref int nStartFlag, ref int nEndFlag)
        {
            try
            {
                // A USB upload has one extra leading byte, so the channel comes from data[3]
                // instead of data[2].
                int additionstep = 1;
                if (isUSBUPLoad)
                {
                    additionstep = 1;
                }
                else
                {
                    additionstep = 0;
                }

                int nChannel1 = data[2 + additionstep];
                if (isUSBUPLoad)
                {
                    additionstep = -2;
                }
                else
                {
                    additionstep = 0;
                }

                byte nCmd = 0;

                int nBarcodeDataLen = 0;
                int nLotNoLen = 0;
                int nBillNoLen = 0;
                int nSelfIDLen = 0;
                int nDevNoLen = 0;
                // This offset is the one in force when reading starts: the header begins at
                // data[4] for USB and at data[5] otherwise.
                if (isUSBUPLoad)
                {
                    additionstep = -1;
                }
                else
                {
                    additionstep = 0;
                }
                nSerial = 0;
                double dPrice, dQty;
                byte tempbyte;
                int nIndex = 5 + additionstep;
                // The byte shift-left then shift-right keeps only the low 4 bits, because each
                // compound shift casts back to byte. For example, 0xA3 gives 3.
                nCmd = data[nIndex];
                nCmd <<= 4;
                nCmd >>= 4;

                nIndex++;
                // The four string lengths keep only their low 6 bits, so each is 0–63. For
                // example, 0xC5 gives 5.
                tempbyte = data[nIndex];
                tempbyte <<= 2;
                tempbyte >>= 2;
                nBarcodeDataLen = tempbyte;
                nIndex++;
                tempbyte = data[nIndex];
                tempbyte <<= 2;
                tempbyte >>= 2;
                nSelfIDLen = tempbyte;
                nIndex++;
                tempbyte = data[nIndex];
                tempbyte <<= 2;
                tempbyte >>= 2;
                nLotNoLen = tempbyte;
                nIndex++;
                tempbyte = data[nIndex];
                tempbyte <<= 2;
                tempbyte >>= 2;
                nBillNoLen = tempbyte;
                nIndex++;

                // The device-number length uses the whole byte, so it can be 0–255.
                tempbyte = data[nIndex];
                nDevNoLen = tempbyte;
                nIndex++;
                // nStartFlag keeps the high nibble in place and is not shifted down, while
                // nEndFlag gets the low nibble. A byte 0x35 gives nStartFlag 48 and nEndFlag 5.
                tempbyte = data[nIndex];
                tempbyte >>= 4;
                tempbyte <<= 4;
                nStartFlag = tempbyte;
                tempbyte = data[nIndex];
                tempbyte <<= 4;
                tempbyte >>= 4;
                nEndFlag = tempbyte;

                nIndex++;
                // The reply header is two fixed bytes, the channel read above, and a fixed fourth
                // byte. It is written before the rest of the packet is parsed, so SendData is
                // already changed even if parsing later fails.
                SendData[0] = 0xFD;
                SendData[1] = 0xFA;
                SendData[2] = (byte)nChannel1;
                SendData[3] = 0x01;

                // Big-endian 16-bit serial: bytes 0x01 0x02 give 258.
                nSerial = (uint)((data[nIndex] * 0x100) +
                    (data[nIndex + 1]));
                nIndex = nIndex + 2;
                // Each time byte is printed as two hex digits, so BCD-coded bytes come out as
                // their decimal digits; 0x12 prints as "12". The year gets a "20" prefix.
                string sTime = "20"
                            + data[nIndex].ToString("X2")
                            + "-" + data[nIndex + 1].ToString("X2")
                            + "-" + data[nIndex + 2].ToString("X2")
                            + " " + data[nIndex + 3].ToString("X2")
                            + ":" + data[nIndex + 4].ToString("X2")
                            + ":" + data[nIndex + 5].ToString("X2");
                nIndex = nIndex + 6;

                // Big-endian 32-bit integer divided by 100 to restore two decimal places: bytes 00
                // 00 04 D2 are 1234, which gives 12.34.
                dPrice = (data[nIndex] * 0x100 * 0x100 * 0x100) +
                     (data[nIndex + 1] * 0x100 * 0x100) +
                     (data[nIndex + 2] * 0x100) +
                     (data[nIndex + 3]);
                dPrice = dPrice / 100;
                nIndex = nIndex + 4;
                // Quantity uses the same 4-byte big-endian layout and the same scale of 100.
                dQty = (data[nIndex] * 0x100 * 0x100 * 0x100) +
                    (data[nIndex + 1] * 0x100 * 0x100) +
                    (data[nIndex + 2] * 0x100) +
                    (data[nIndex + 3]);
                dQty = dQty / 100;
                nIndex = nIndex + 4;
                // Strings in this packet are decoded with the process default encoding, while
                // AnalyseQueryData decodes with UTF-8.
                System.Text.Encoding CurEncoding = System.Text.Encoding.Default;
                // The variable fields follow in the order barcode, selfID, lot, bill number,
                // device number. nIndex advances only past fields whose length is nonzero, so a
                // zero-length field takes no bytes.
                if (nBarcodeDataLen > 0)
                {
                    barcode = CurEncoding.GetString(data, nIndex, nBarcodeDataLen);
                    barcode = barcode.Trim();
                    nIndex = nIndex + nBarcodeDataLen;
                }
                else
                {
                    barcode = string.Empty;
                }

                if (nSelfIDLen > 0)
                {
                    selfID = CurEncoding.GetString(data, nIndex, nSelfIDLen);
                    selfID = selfID.Trim();
                    nIndex = nIndex + nSelfIDLen;
                }
                else
                {
                    selfID = string.Empty;
                }

                // Both dates are cleared first because only the lot field can set them; with no
                // lot field they stay empty.
                productDate = String.Empty;
                expireDate = String.Empty;
                if (nLotNoLen > 0)
                {
                    lotno = CurEncoding.GetString(data, nIndex, nLotNoLen);
                    lotno = lotno.Trim();
                    // The lot field holds tab-separated parts. Trim runs before Split, so a
                    // leading tab is already removed and al[0] is the first real value.
                    string[] al = lotno.Split('\t');
                    lotno = String.Empty;
                    // A first raw byte of 9 (tab) means there is no lot number: the parts are
                    // production date then expiry date, and lotno stays empty. Otherwise the parts
                    // are lot number, production date, expiry date. Missing parts leave empty
                    // strings.
                    if (data[nIndex] == 9)//保质期
                    {
                        if (al.Length > 0)
                        {
                            productDate = al[0];
                        }
                        if (al.Length > 1)
                        {
                            expireDate = al[1];
                        }
                    }
                    else
                    {
                        if (al.Length > 0)
                        {
                            lotno = al[0];
                        }
                        if (al.Length > 1)
                        {
                            productDate = al[1];
                        }
                        if (al.Length > 2)
                        {
                            expireDate = al[2];
                        }
                    }
                    nIndex = nIndex + nLotNoLen;
                }
                else
                {
                    lotno = string.Empty;
                }

                if (nBillNoLen > 0)
                {
                    BillNo = CurEncoding.GetString(data, nIndex, nBillNoLen);
                    BillNo = BillNo.Trim();
                    nIndex = nIndex + nBillNoLen;
                }
                else
                {
                    BillNo = string.Empty;
                }
                if (nDevNoLen > 0)
                {
                    cmachine = CurEncoding.GetString(data, nIndex, nDevNoLen);
                    cmachine = cmachine.Trim();
                    nIndex = nIndex + nDevNoLen;
                }
                else
                {
                    cmachine = string.Empty;
                }
                // These outputs are assigned only after every field has been read, so on failure
                // they keep the caller's values while barcode, selfID and the other strings may
                // already be overwritten.
                nType = nCmd;
                qty = dQty;
                price = dPrice;
                nChannel = nChannel1;
                cOPTime = sTime;

            }
            catch (Exception Err)
            {
                // Any exception, including an index past the end of data, is logged and reported
                // as false instead of being rethrown.
                Boundary.BRATANIA.ClsFormInfo.LogError(Err);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a GOODS query whose column aliases are the names getGoodChar reads: goodsID,
        /// barcode, selfCode, origin, goodsname, spec, units, ProductDate, ExpireDate, brand,
        /// price, qty, LastDate and Blocks. LastDate is a constant literal column.
        /// </summary>
        public static DataTable getconGoods(int type, string barcode)
        {
            //selfCode;barcode;goodsname;origin;spec;units;ExpireDate;brand;qty;price
            String sSQL = @"SELECT cgoodsID AS goodsID, cbarcode AS barcode, cBatch as selfCode,corigin as origin ,
                 cgoodsname AS goodsname, cspec AS spec, cunits AS units, cProductDate as ProductDate, cExpireDate as ExpireDate,cremark as brand,finprice AS price,famount AS qty,'2012-12-31' as LastDate,cStock as Blocks  FROM GOODS  where 1=1 ";
            // Codes 21, 22 and 23 filter by cbarcode, cBatch and cgoodsID respectively; any other
            // code adds no filter and returns every row. The key goes through GetSqlString before
            // it is appended.
            switch (type)
            {
                case 21://只知道商品条码
                    sSQL = sSQL + "and cbarcode=" + DBAccess.EAI.ClsCommon.GetSqlString(barcode);
                    break;
                case 22://只知道自编码
                    sSQL = sSQL + "and cBatch=" + DBAccess.EAI.ClsCommon.GetSqlString(barcode);
                    break;
                case 23://只知道ID
                    sSQL = sSQL + "and cgoodsID=" + DBAccess.EAI.ClsCommon.GetSqlString(barcode);
                    break;
            }
            sSQL += " order BY cgoodsID, cbarcode";
            return DBAccess.EAI.ClsGlobal.objTempDataConnect.DataQuery(sSQL);
        }

        /// <summary>
        /// Reads price rows from Bills under the aliases getGoodChar reads. TotalLimitQty and
        /// LotQty are constant literals. Each nonempty key adds a filter, and both empty returns
        /// all rows; a null key throws on Length. Newest production date comes first.
        /// </summary>
        public static DataTable getconPrices(string barcode, string selfID)
        {
            String sSQL = @"select  cgoodsname as PriceType,cProductDate as StartData,cExpireDate as EndData,foutprice_2 AS FreePrice,famount as LimitQty,10000 as TotalLimitQty,200 as LotQty  FROM Bills  where 1=1 ";
            if (barcode.Length > 0)
            {
                sSQL = sSQL + "and cbarcode=" + DBAccess.EAI.ClsCommon.GetSqlString(barcode);
            }
            if (selfID.Length > 0)
            {
                sSQL = sSQL + "and cgoodsID=" + DBAccess.EAI.ClsCommon.GetSqlString(selfID);
            }
            sSQL += " order BY cProductDate desc";
            return DBAccess.EAI.ClsGlobal.objTempDataConnect.DataQuery(sSQL);
        }

        /// <summary>
        /// Detail query for getDetailChar. Code 37 filters by cbarcode and 38 by cgoodsID; other
        /// codes return all rows.
        /// </summary>
        public static DataTable getconDetail(int type, string barcode)
        {
            //selfCode; barcode;goodsname;storage;lotno;qty
            String sSQL = @"SELECT cgoodsID AS selfCode, cbarcode AS barcode, cgoodsname AS goodsname, cStock as Storage ,cBatch as LotNo,famount AS qty  FROM GOODS  where 1=1 ";
            switch (type)
            {
                case 37://只知道商品条码
                    sSQL = sSQL + "and cbarcode=" + DBAccess.EAI.ClsCommon.GetSqlString(barcode);
                    break;
                case 38://只知道自编码
                    sSQL = sSQL + "and cgoodsID=" + DBAccess.EAI.ClsCommon.GetSqlString(barcode);
                    break;
            }
            sSQL += " order BY cgoodsID, cbarcode";
            return DBAccess.EAI.ClsGlobal.objTempDataConnect.DataQuery(sSQL);
        }

        /// <summary>
        /// Writes row recordno of a getconGoods table at data[start] and returns the offset just
        /// past what it wrote. There are no bounds checks, so data must already be large enough.
        /// The method also runs its own getconPrices lookup and appends those rows.
        /// </summary>
        public static int getGoodChar(byte[] data, int start, DataTable dtData, int recordno, int recordcount)
        {
            int newposition = start;
            string selfID = dtData.Rows[recordno]["selfCode"].ToString();
            string goodid = dtData.Rows[recordno]["goodsID"].ToString();
            string barcode = dtData.Rows[recordno]["barcode"].ToString();
            string goodsname = dtData.Rows[recordno]["goodsname"].ToString();
            string origin = dtData.Rows[recordno]["origin"].ToString();
            string spec = dtData.Rows[recordno]["spec"].ToString();
            string units = dtData.Rows[recordno]["units"].ToString();
            string brand = dtData.Rows[recordno]["brand"].ToString();
            string ProductDate = dtData.Rows[recordno]["ProductDate"].ToString();
            string ExpireDate = dtData.Rows[recordno]["ExpireDate"].ToString();
            string Blocks = dtData.Rows[recordno]["Blocks"].ToString();
            string LastDate = dtData.Rows[recordno]["LastDate"].ToString();
            double qty = 0;
            double price = 0;
            // A database null comes back as DBNull, whose ToString is empty, so the Length test
            // turns it into 0. Any other text must parse as a double in the current culture or
            // this throws.
            if (dtData.Rows[recordno]["qty"] != null && dtData.Rows[recordno]["qty"].ToString().Length > 0)
            { qty = double.Parse(dtData.Rows[recordno]["qty"].ToString()); }
            else
            { qty = 0; }
            if (dtData.Rows[recordno]["price"] != null && dtData.Rows[recordno]["price"].ToString().Length > 0)
            { price = double.Parse(dtData.Rows[recordno]["price"].ToString()); }
            else
            { price = 0; }

            // The price lookup matches Bills.cbarcode to the barcode and Bills.cgoodsID to the
            // goods ID.
            DataTable dtPrice = getconPrices(barcode, goodid);

            // The 4-byte header is: record count, goods-record byte length, price-block byte
            // length, and price-row count. The length bytes start at 0 and are filled in after the
            // fields are written.
            data[start] = (byte)recordcount;//返回了记录数
            data[start + 1] = 0;//返回了记录字节
            data[start + 2] = 0;
            data[start + 3] = 0;
            newposition = start + 4;
            int recordlen = 0;
            // Each field is written as its bytes followed by a 0 terminator, and recordlen counts
            // both. For example, goodsID "A1" adds 3 bytes.
            byte[] bytes = Encoding.Default.GetBytes(goodid);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(goodsname);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(origin);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(spec);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(barcode);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(units);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            // ExpireDate is written before ProductDate. This order differs from the price rows
            // below, which put start before end.
            bytes = Encoding.Default.GetBytes(ExpireDate);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(ProductDate);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(brand);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            // qty and price are written as text using the current culture's default number format,
            // not as binary.
            bytes = Encoding.Default.GetBytes(qty.ToString());
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(price.ToString());
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(LastDate.ToString());
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(Blocks.ToString());
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            // The (byte) cast keeps only the low 8 bits, so a 300-byte goods record would store
            // 44.
            data[start + 1] = (byte)recordlen;
            // recordlen is reset so the same counter now measures only the price block.
            recordlen = 0;
            // With no price rows, header bytes 2 and 3 stay 0 and nothing follows the goods
            // record.
            if (dtPrice != null && dtPrice.Rows.Count > 0)
            {
                //PriceType;StartData;EndData;FreePrice;LimitQty;TotalLimitQty;LotQty\
                string PriceType; string FreePrice; string LimitQty; string TotalLimitQty; string LotQty;

                // Each price row adds seven terminated strings: PriceType, StartData, EndData,
                // FreePrice, LimitQty, TotalLimitQty, LotQty.
                foreach (DataRow dr in dtPrice.Rows)
                {
                    // The null test always passes for a DataRow value; a database null still
                    // becomes an empty string through DBNull.ToString.
                    if (dr["StartData"] != null)
                    { ProductDate = dr["StartData"].ToString().Trim(); }
                    else
                    { ProductDate = string.Empty; }
                    if (dr["EndData"] != null)
                    { ExpireDate = dr["EndData"].ToString().Trim(); }
                    else
                    { ExpireDate = string.Empty; }
                    PriceType = dr["PriceType"].ToString().Trim();
                    FreePrice = dr["FreePrice"].ToString().Trim();
                    LimitQty = dr["LimitQty"].ToString().Trim();
                    TotalLimitQty = dr["TotalLimitQty"].ToString().Trim();
                    LotQty = dr["LotQty"].ToString().Trim();
                    bytes = Encoding.Default.GetBytes(PriceType);
                    for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
                    newposition += bytes.Length;
                    recordlen += bytes.Length;
                    data[newposition] = 0;
                    newposition++;
                    recordlen++;
                    bytes = Encoding.Default.GetBytes(ProductDate);
                    for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
                    newposition += bytes.Length;
                    recordlen += bytes.Length;
                    data[newposition] = 0;
                    newposition++;
                    recordlen++;
                    bytes = Encoding.Default.GetBytes(ExpireDate);
                    for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
                    newposition += bytes.Length;
                    recordlen += bytes.Length;
                    data[newposition] = 0;
                    newposition++;
                    recordlen++;
                    bytes = Encoding.Default.GetBytes(FreePrice);
                    for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
                    newposition += bytes.Length;
                    recordlen += bytes.Length;
                    data[newposition] = 0;
                    newposition++;
                    recordlen++;
                    bytes = Encoding.Default.GetBytes(LimitQty);
                    for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
                    newposition += bytes.Length;
                    recordlen += bytes.Length;
                    data[newposition] = 0;
                    newposition++;
                    recordlen++;
                    bytes = Encoding.Default.GetBytes(TotalLimitQty);
                    for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
                    newposition += bytes.Length;
                    recordlen += bytes.Length;
                    data[newposition] = 0;
                    newposition++;
                    recordlen++;
                    bytes = Encoding.Default.GetBytes(LotQty);
                    for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
                    newposition += bytes.Length;
                    recordlen += bytes.Length;
                    data[newposition] = 0;
                    newposition++;
                    recordlen++;
                }
                // One total length covers all price rows, and byte 3 gives the row count. A reader
                // therefore splits rows by counting seven terminators per row.
                data[start + 2] = (byte)recordlen;
                data[start + 3] = (byte)dtPrice.Rows.Count;//返回了记录数
            }

            return newposition;
        }

        /// <summary>
        /// Writes row recordno of a getconDetail table: a 2-byte header of record count and record
        /// byte length, then six terminated strings. It returns the next free offset, with no
        /// bounds checks on data.
        /// </summary>
        public static int getDetailChar(byte[] data, int start, DataTable dtData, int recordno, int recordcount)
        {
            int newposition = start;
            string selfCode = dtData.Rows[recordno]["selfCode"].ToString();
            string barcode = dtData.Rows[recordno]["barcode"].ToString();
            string goodsname = dtData.Rows[recordno]["goodsname"].ToString();
            string Storage = dtData.Rows[recordno]["Storage"].ToString();
            string LotNo = dtData.Rows[recordno]["LotNo"].ToString();
            double qty = 0;
            if (dtData.Rows[recordno]["qty"] != null && dtData.Rows[recordno]["qty"].ToString().Length > 0)
            { qty = double.Parse(dtData.Rows[recordno]["qty"].ToString()); }
            else
            { qty = 0; }
            data[start] = (byte)recordcount;//返回了记录数
            data[start + 1] = 0;//返回了记录字节
            newposition = start + 2;
            int recordlen = 0;
            // Fields are written in the order selfCode, barcode, goodsname, Storage, LotNo, qty,
            // matching the aliases getconDetail selects.
            byte[] bytes = Encoding.Default.GetBytes(selfCode);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(barcode);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(goodsname);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(Storage);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(LotNo);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(qty.ToString());
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            data[start + 1] = (byte)recordlen;
            return newposition;
        }

        /// <summary>
        /// Writes one length byte and then four fixed literal strings, each followed by a 0
        /// terminator, and returns the next free offset.
        /// </summary>
        public static int getBadBillInfo(byte[] data, int start)
        {
            int newposition = start;

            String billno = "BAD1024561";
            String cgoodsID = "D1024";
            String CDefine10 = "A45201";
            String CDefine11 = "B125021";
            // This byte is first set to 0 and later overwritten with the total byte length, not a
            // record count. With these literals that is 10+5+6+7 characters plus 4 terminators,
            // which makes 32.
            data[start] = 0;//返回了记录数
            newposition = start + 1;
            int recordlen = 0;
            byte[] bytes = Encoding.Default.GetBytes(billno);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(cgoodsID);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(CDefine10);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;
            bytes = Encoding.Default.GetBytes(CDefine11);
            for (int i = 0; i < bytes.Length; i++) data[newposition + i] = bytes[i];
            newposition += bytes.Length;
            recordlen += bytes.Length;
            data[newposition] = 0;
            newposition++;
            recordlen++;

            data[start] = (byte)(recordlen);
            return newposition;
        }

        /// <summary>
        /// Parses a query request at fixed offsets. It returns 4 on success, the number of SendData
        /// bytes filled, and -1 after logging an exception. The search key is filled only for data
        /// type 0 and the listed command codes.
        /// </summary>
        public static int AnalyseQueryData(byte[] data, int nBytesCount, byte[] SendData,
                    ref string barcode, ref int nType, ref int nDataType, ref int recordno, ref int nChannel, ref uint nSerial)
        {
            // appnewX is the base offset of every read and is fixed at 0, so the layout starts at
            // data[0].
            int appnewX = 0;
            try
            {
                nChannel = data[2 + appnewX];
                int nLen = data[3 + appnewX];
                nSerial = 0;
                byte cmdbyte;
                int nIndex = 6 + appnewX;
                int nIndex2 = 6 + appnewX;
                barcode = string.Empty;

                cmdbyte = data[5 + appnewX];
                // The reply header copies bytes 0–2 of the request and then byte 4, skipping the
                // length byte at data[3].
                for (int i = 0; i < 3; i++)
                    SendData[i] = data[i + appnewX];
                SendData[3] = data[4 + appnewX];
                nIndex2 = nIndex;
                // Here the serial is one byte, unlike the 2-byte serial in AnalyseData2.
                nSerial = (data[nIndex2]);
                nIndex2 ++;

                int nCmd = 0;
                int recordlen = 0;
                // Unlike AnalyseData2, the key is decoded as UTF-8.
                System.Text.Encoding CurEncoding = System.Text.Encoding.UTF8;

                // After the serial come the data type at data[7] and the record number at data[8].
                nCmd = data[nIndex2];
                nIndex2 ++;
                recordno = data[nIndex2];
                nIndex2 ++;
                // Any data type other than 0 leaves barcode empty.
                if (nCmd == 0x00)//根据查询的条码
                {
                    // These are the same codes that getconGoods (21–23) and getconDetail (37, 38)
                    // switch on. Any other command code reads no key.
                    switch (cmdbyte)
                    {
                        case 21://根据商品条码查询
                        case 22://根据自编码查询
                        case 23://根据商品id查询
                        case 37://F7查询，当知道2个条码查询
                        case 38://F8查询，当知道自编码
                            // The key has a one-byte length prefix, so it is 0–255 bytes. A length
                            // of 0 leaves barcode empty.
                            recordlen = data[nIndex2];
                            nIndex2 ++;
                            if (recordlen > 0)
                            {
                                barcode = CurEncoding.GetString(data, nIndex2, recordlen);
                                barcode = barcode.Trim();
                                nIndex2 += recordlen;
                            }

                            break;
                    }
                }
                nType = cmdbyte;
                nDataType = nCmd;
                // Embedded NUL characters are removed after Trim, because Trim does not strip
                // them.
                barcode = barcode.Replace("\0", "");
            }
            catch (Exception err)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(err);
                return -1;
            }
            return 4;
        }
    }
}
