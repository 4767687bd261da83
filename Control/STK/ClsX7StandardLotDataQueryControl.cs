/*
 * Turns a DataTable of goods rows into three binary files built from 4096-byte pages: a goods
 * file, a lot file and a goods-number index. The first pass writes one goods record each time the
 * barcode or goods id changes, collecting lot entries and index entries as it goes. The lot pass
 * then sorts and merges the lot entries into the lot file, and the index pass sorts the index
 * entries and groups them by goods id. A record never crosses a page boundary; the rest of the
 * page is zero-filled and the record starts the next page. All integers are four bytes with the
 * most significant byte first. The method returns the row count, or -2 if any pass throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Entity.STK;

namespace Control.STK
{
    public class ClsX7StandardLotDataQueryControl
    {
        /// <summary>
        /// Links a goods id to its encoded byte length and to the byte offset of its record in the
        /// goods file.
        /// </summary>
        private class GoodsIndex
        {
            public string strGoodsNum = "";
            public int nIndex;
            public int nLen;
            public GoodsIndex(string bm, int len, int index)
            {
                this.strGoodsNum = bm;
                this.nLen = len;
                this.nIndex = index;
            }
        }
        /// <summary>
        /// Orders by byte length first, then by CompareTo, so "99" comes before "100"; entries with
        /// equal ids end up next to each other for grouping.
        /// </summary>
        private class InexComparer : IComparer<GoodsIndex>
        {
            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                if (x.nLen == y.nLen)
                    return (x.strGoodsNum.CompareTo(y.strGoodsNum));
                else
                    return (x.nLen - y.nLen);
            }
        }
        /// <summary>
        /// One row's lot together with its quantity and dates. nitemindex is the 1-based ordinal of
        /// the goods record that the row belongs to.
        /// </summary>
        private class GoodsLot
        {
            public string strbm = "";
            public int nbmlen = 0;
            public string strlotno = "";
            public int nlotlen = 0;
            public double nstockqty = 0;
            public int nitemindex = 0;
            public string strProductDate = "";
            public string strExpireDate = "";
            public GoodsLot(string bm, string lotno, double stockqty, int itemindex, string productDate, string ExpireDate)
            {
                this.strbm = bm;
                this.strlotno = lotno;
                this.nbmlen = bm.Length;
                this.nlotlen = this.strlotno.Length;
                this.nitemindex = itemindex;
                this.nstockqty = stockqty;
                this.strProductDate = productDate;
                this.strExpireDate = ExpireDate;
            }
        }
        /// <summary>
        /// Sorts by goods ordinal, then by lot length, then by lot text, so identical lots of the
        /// same goods sit next to each other and can be merged.
        /// </summary>
        private class LotComparer : IComparer<GoodsLot>
        {
            public int Compare(GoodsLot x, GoodsLot y)
            {
                if (x.nitemindex == y.nitemindex)
                {                    
                    if (x.nlotlen == y.nlotlen)
                        return (x.strlotno.CompareTo(y.strlotno));
                    else
                        return (x.nlotlen - y.nlotlen);
                }
                else
                    return (x.nitemindex - y.nitemindex);
            }
        }
        /// <summary>
        /// Rows of one goods must be adjacent in dt to share a single goods record. Trimming
        /// applies only when isLocal is false. Each output file is recreated from scratch, and a
        /// failure in one pass returns -2 before the later files are written.
        /// </summary>
        public int getGoodsFileIndexX7StandardLOT(DataTable dt, bool isLocal, string filepathname, string filePathNameIndex, string filepathnameLot, string shopcode)
        {
            try
            {
                // Deletion errors are ignored; FileMode.Create below truncates an existing file
                // anyway.
                if (File.Exists(filepathname))
                    File.Delete(filepathname);
            }
            catch { }

            FileStream bmIndex = new FileStream(filepathname, FileMode.Create);

            // Both flags are true here, so the lot file and the index file are always produced.
            bool bIndex = true;
            bool bLot = true;

            FileStream indexFile = null;
            FileStream lotFile = null;
            List<GoodsIndex> goodlist = null;
            GoodsIndex indexItem;
            List<GoodsLot> glotlist = null;
            GoodsLot lotItem;


            if (bIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                        File.Delete(filePathNameIndex);

                }
                catch { }

                goodlist = new List<GoodsIndex>();
            }

            if (bLot)
            {
                try
                {
                    if (File.Exists(filepathnameLot))
                        File.Delete(filepathnameLot);
                }
                catch { }

                glotlist = new List<GoodsLot>();

            }

            int len = 0;

            int iBmLen;
            int ibmLen;
            int iPmLen;
            int iNameLen;
            int iSpecLen;
            int iUnitsLen;
            int cRemarkLen;
            double ldblstockqty = 0;
            double ldblPrice = 0;
            double ldblSailPrice = 0;
            double ldblSailPrice2 = 0;



            byte[] sendbyte;
            // One 1024-byte buffer is reused for every record and cleared before each one, so
            // bytes from the previous record never carry over.
            byte[] buff = new byte[1024];

            string sBm = "";
            string sBarcode = "";
            string sLot = "";
            string sName = "";
            string sSpec = "";
            string sUnits = "";
            string sProductDate = "";
            string sExpireDate = "";
            string sRemark = "";

            // page is the number of bytes used in the current page, and pagepos is the absolute
            // file offset where the next record starts. pos is the offset of the first record of
            // the current barcode, curGoodIndex is the zero-based page number, and goodindex is
            // the 1-based goods ordinal.
            int index = 0;
            int count = 0;
            int pos = 0;
            int pagepos = 0;
            int page = 0;
            string curGoodsNo = "";
            string curBarcode = "";
            int curGoodIndex = 0;
            int goodindex = 0;
            int pagesize = 4096;
            string curindex = "";
            int bmlen2 = 0;
            int lotindex = 0;
            int curlotindex = 0;

            // Both stay 0 in this method, so quantities and prices are always multiplied by 100.
            int nAmountPoint = 0;
            int nPriceLen = 0;

            Encoding encoding = Encoding.Default;

            try
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {

                    len = 0;

                    sBm = "";
                    sBarcode = "";
                    sLot = "";
                    sName = "";
                    sSpec = "";
                    sUnits = "";

                    sProductDate = "";
                    sExpireDate = "";
                    sRemark = "";



                    Array.Clear(buff, 0, buff.Length);

                    ldblPrice = 0;
                    ldblSailPrice = 0;
                    ldblSailPrice2 = 0;
                    ldblstockqty = 0;


                    // A missing value comes back as DBNull, whose ToString is an empty string, so
                    // the field stays empty.
                    if (dr["cbarcode"] != null)
                    {
                        sBarcode = dr["cbarcode"].ToString();
                        if (!isLocal)
                        {
                            sBarcode = sBarcode.Trim();
                        }
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        sBm = dr["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            sBm = sBm.Trim();
                        }
                    }
                    if (dr["cbatch"] != null)
                    {
                        sLot = dr["cbatch"].ToString();
                        if (!isLocal)
                        {
                            sLot = sLot.Trim();
                        }
                    }

                    if (dr["cgoodsname"] != null)
                    {
                        sName = dr["cgoodsname"].ToString();
                        if (!isLocal)
                        {
                            sName = sName.Trim();
                        }
                    }
                    if (dr["cspec"] != null)
                    {
                        sSpec = dr["cspec"].ToString();
                        if (!isLocal)
                        {
                            sSpec = sSpec.Trim();
                        }
                    }
                    if (dr["cunits"] != null)
                    {
                        sUnits = dr["cunits"].ToString();
                        if (!isLocal)
                        {
                            sUnits = sUnits.Trim();
                        }
                    }
                    if (dr["cProductDate"] != null)
                    {
                        sProductDate = dr["cProductDate"].ToString();
                        if (!isLocal)
                        {
                            sProductDate = sProductDate.Trim();
                        }
                    }
                    if (dr["cExpireDate"] != null)
                    {
                        sExpireDate = dr["cExpireDate"].ToString();
                        if (!isLocal)
                        {
                            sExpireDate = sExpireDate.Trim();
                        }
                    }
                    if (dr["cremark"] != null)
                    {
                        sRemark = dr["cremark"].ToString();
                        if (!isLocal)
                        {
                            sRemark = sRemark.Trim();
                        }

                    }



                    // 1 shifted left by 7 is 0x80, the high bit that marks byte 0 of every goods
                    // record.
                    iBmLen = 1;
                    iBmLen = iBmLen << 7;

                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        // Parses with the current culture and scales to an integer amount; 12.5
                        // becomes 1250, and Convert.ToInt32 later rounds to the nearest integer.
                        ldblstockqty = double.Parse(dr["famount"].ToString());

                        if (nAmountPoint <= 0)
                        {
                            ldblstockqty = ldblstockqty * 100;
                        }
                        else
                        {
                            ldblstockqty = ldblstockqty * Math.Pow(10, nAmountPoint);
                        }

                    }
                    if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                    {
                        ldblPrice = double.Parse(dr["finprice"].ToString());

                        if (nPriceLen <= 0)
                        {
                            ldblPrice = ldblPrice * 100;
                        }
                        else
                        {
                            ldblPrice = ldblPrice * Math.Pow(10, nPriceLen);
                        }
                    }

                    if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
                    {
                        ldblSailPrice = double.Parse(dr["foutprice_1"].ToString());

                        if (nPriceLen <= 0)
                        {
                            ldblSailPrice = ldblSailPrice * 100;
                        }
                        else
                        {
                            ldblSailPrice = ldblSailPrice * Math.Pow(10, nPriceLen);
                        }
                    }

                    if (dr["foutprice_2"] != null && dr["foutprice_2"].ToString().Length > 0)
                    {
                        ldblSailPrice2 = double.Parse(dr["foutprice_2"].ToString());

                        if (nPriceLen <= 0)
                        {
                            ldblSailPrice2 = ldblSailPrice2 * 100;
                        }
                        else
                        {
                            ldblSailPrice2 = ldblSailPrice2 * Math.Pow(10, nPriceLen);
                        }


                    }


                    // A new goods ordinal starts whenever the barcode or goods id differs from the
                    // previous row; the lot entry below uses the already incremented ordinal.
                    if (!sBarcode.Equals(curBarcode) || !(sBm.Equals(curGoodsNo)))
                    {
                        goodindex++;
                    }

                    // Rows with an empty lot add no lot entry, so every lot in glotlist has text.
                    if (bLot && sLot.Length > 0)
                    {
                        lotItem = new GoodsLot(sBm, sLot, ldblstockqty, goodindex, sProductDate, sExpireDate);
                        glotlist.Add(lotItem);
                    }


                    // A row that repeats the previous barcode and goods id only adds its lot and
                    // writes no goods record.
                    if (!sBarcode.Equals(curBarcode) || !(sBm.Equals(curGoodsNo)))
                    {
                        // Header bytes 0 to 6 hold the lengths of the goods id, barcode, name,
                        // spec, units, product date and remark, and byte 7 is zero. Each length is
                        // first set from the character count and is overwritten below with the
                        // encoded byte count plus one when the string is not empty.
                        buff[len] = (byte)(iBmLen);
                        buff[len] = (byte)(buff[len] ^ sBm.Length);
                        len++;
                        buff[len] = (byte)sBarcode.Length;
                        ibmLen = len;
                        len++;
                        buff[len] = (byte)sName.Length;
                        iNameLen = len;
                        len++;
                        buff[len] = (byte)sSpec.Length;
                        iSpecLen = len;
                        len++;
                        buff[len] = (byte)sUnits.Length;
                        iUnitsLen = len;
                        len++;
                        buff[len] = (byte)sProductDate.Length;
                        iPmLen = len;
                        len++;
                        buff[len] = (byte)sRemark.Length;
                        cRemarkLen = len;
                        len++;
                        buff[len] = 0;
                        len++;

                        // Reverses the bytes from BitConverter so that, on a little-endian host,
                        // bytes 8 to 11 hold the goods ordinal most significant byte first.
                        sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(goodindex));
                        buff[len] = sendbyte[3];
                        buff[len + 1] = sendbyte[2];
                        buff[len + 2] = sendbyte[1];
                        buff[len + 3] = sendbyte[0];
                        len += 4;

                        // pos moves only when the barcode changes, so consecutive records with one
                        // barcode but different goods ids all point to the first record of that
                        // barcode.
                        if (!sBarcode.Equals(curBarcode))
                        {
                            curBarcode = sBarcode;
                            pos = pagepos;
                        }
                        // Bytes 12 to 15 hold pos, bytes 16 to 27 the three scaled prices and
                        // bytes 28 to 31 the scaled stock quantity.
                        sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(pos));
                        buff[len] = sendbyte[3];
                        buff[len + 1] = sendbyte[2];
                        buff[len + 2] = sendbyte[1];
                        buff[len + 3] = sendbyte[0];
                        len += 4;
                        sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(ldblPrice));
                        buff[len] = sendbyte[3];
                        buff[len + 1] = sendbyte[2];
                        buff[len + 2] = sendbyte[1];
                        buff[len + 3] = sendbyte[0];
                        len += 4;
                        sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(ldblSailPrice));
                        buff[len] = sendbyte[3];
                        buff[len + 1] = sendbyte[2];
                        buff[len + 2] = sendbyte[1];
                        buff[len + 3] = sendbyte[0];
                        len += 4;

                        sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(ldblSailPrice2));
                        buff[len] = sendbyte[3];
                        buff[len + 1] = sendbyte[2];
                        buff[len + 2] = sendbyte[1];
                        buff[len + 3] = sendbyte[0];
                        len += 4;

                        sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(ldblstockqty));
                        buff[len] = sendbyte[3];
                        buff[len + 1] = sendbyte[2];
                        buff[len + 2] = sendbyte[1];
                        buff[len + 3] = sendbyte[0];
                        len += 4;


                        // Each string is stored as its encoded bytes plus a terminating zero, and
                        // its length byte counts the terminator; "ABC" gets length byte 4.
                        if (sBarcode.Length > 0)
                        {
                            sendbyte = encoding.GetBytes(sBarcode);
                            buff[ibmLen] = (byte)(sendbyte.Length + 1);
                            for (int i = 0; i < sendbyte.Length; i++)
                            {
                                buff[len + i] = sendbyte[i];
                            }
                            len = len + sendbyte.Length;
                            buff[len] = 0;
                            len++;
                        }

                        if (sBm.Length > 0)
                        {
                            sendbyte = encoding.GetBytes(sBm);
                            // index is still 0 in this pass, so this rewrites header byte 0 as
                            // 0x80 XOR (bytes+1); a 3-byte goods id gives 0x84.
                            buff[index] = (byte)(iBmLen);
                            buff[index] = (byte)(buff[index] ^ (sendbyte.Length + 1));

                            for (int i = 0; i < sendbyte.Length; i++)
                            {
                                buff[len + i] = sendbyte[i];
                            }
                            len = len + sendbyte.Length;
                            buff[len] = 0;
                            len++;
                            bmlen2 = sendbyte.Length;
                        }
                        else
                        {
                            bmlen2 = 0;
                        }

                        if (sName.Length > 0)
                        {
                            sendbyte = encoding.GetBytes(sName);
                            // Names longer than 36 bytes are cut to 36 bytes, and the length byte
                            // becomes 0x25 (36 plus the terminator).
                            if (sendbyte.Length > 36)
                            {
                                buff[iNameLen] = 0x25;
                                for (int i = 0; i < 0x24; i++)
                                {
                                    buff[len + i] = sendbyte[i];
                                }
                                len = len + 0x24;
                            }
                            else
                            {
                                buff[iNameLen] = (byte)(sendbyte.Length + 1);
                                for (int i = 0; i < sendbyte.Length; i++)
                                {
                                    buff[len + i] = sendbyte[i];
                                }
                                len = len + sendbyte.Length;
                            }
                            buff[len] = 0;
                            len++;

                        }
                        if (sSpec.Length > 0)
                        {
                            sendbyte = encoding.GetBytes(sSpec);
                            buff[iSpecLen] = (byte)(sendbyte.Length + 1);
                            for (int i = 0; i < sendbyte.Length; i++)
                            {
                                buff[len + i] = sendbyte[i];
                            }
                            len = len + sendbyte.Length;
                            buff[len] = 0;
                            len++;
                        }
                        if (sUnits.Length > 0)
                        {
                            sendbyte = encoding.GetBytes(sUnits);
                            buff[iUnitsLen] = (byte)(sendbyte.Length + 1);
                            for (int i = 0; i < sendbyte.Length; i++)
                            {
                                buff[len + i] = sendbyte[i];
                            }
                            len = len + sendbyte.Length;
                            buff[len] = 0;
                            len++;
                        }
                        if (sProductDate.Length > 0)
                        {
                            sendbyte = encoding.GetBytes(sProductDate);
                            buff[iPmLen] = (byte)(sendbyte.Length + 1);
                            for (int i = 0; i < sendbyte.Length; i++)
                            {
                                buff[len + i] = sendbyte[i];
                            }
                            len = len + sendbyte.Length;
                            buff[len] = 0;
                            len++;
                        }
                        if (sRemark.Length > 0)
                        {
                            sendbyte = encoding.GetBytes(sRemark);
                            buff[cRemarkLen] = (byte)(sendbyte.Length + 1);
                            for (int i = 0; i < sendbyte.Length; i++)
                            {
                                buff[len + i] = sendbyte[i];
                            }
                            len = len + sendbyte.Length;
                            buff[len] = 0;
                            len++;
                        }
                        count++;

                        curGoodsNo = sBm;
                        curBarcode = sBarcode;

                        // When the record does not fit in the rest of the page, the page is padded
                        // with zeros and the record starts the next page. With page 4000 and len
                        // 120, 96 zeros are written and the record begins at offset 4096.
                        if (page + len > pagesize)
                        {
                            for (int i = 0; i < pagesize - page; i++)
                            {
                                bmIndex.WriteByte(0);
                            }
                            // If this record started a new barcode run, its stored pos still
                            // points into the old page, so pos and bytes 12 to 15 are moved to the
                            // start of the new page.
                            if (pos == pagepos)
                            {
                                pos = (curGoodIndex + 1) * pagesize;
                                sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(pos));
                                buff[12] = sendbyte[3];
                                buff[13] = sendbyte[2];
                                buff[14] = sendbyte[1];
                                buff[15] = sendbyte[0];
                            }

                            bmIndex.Write(buff, 0, len);

                            page = len;
                            curGoodIndex++;
                            // The index entry records the new page start, which is where the
                            // record really begins.
                            pagepos = curGoodIndex * pagesize;
                            if (bIndex && bmlen2 > 0)
                            {
                                indexItem = new GoodsIndex(sBm, bmlen2, pagepos);
                                goodlist.Add(indexItem);
                            }
                            // pagepos now points just past this record, ready for the next one.
                            pagepos = pagepos + len;
                        }
                        else
                        {
                            // The index entry is recorded before the write, while pagepos still
                            // equals this record's start offset.
                            if (bIndex && bmlen2 > 0)
                            {
                                indexItem = new GoodsIndex(sBm, bmlen2, pagepos);
                                goodlist.Add(indexItem);
                            }
                            bmIndex.Write(buff, 0, len);
                            page = page + len;
                            pagepos = pagepos + len;
                        }
                    }
                }
            }
            catch (System.Exception er)
            {
                // Returns -2 for any failure in the first pass; the finally block still closes the
                // goods file, and the lot and index files are not written.
                return -2;
            }
            finally
            {
                bmIndex.Flush();
                bmIndex.Close();
            }

            // Lot records are laid out as follows: byte 0 is 208, byte 1 is the text length, bytes
            // 2 to 5 the goods ordinal, bytes 6 to 9 pos and bytes 10 to 13 the summed quantity.
            // Then come the lot, a byte 9, the product date, a byte 9, the expire date and a
            // terminating zero.
            if (bLot)
            {
                lotFile = new FileStream(filepathnameLot, FileMode.Create, FileAccess.ReadWrite);
                //sort
                glotlist.Sort(0, glotlist.Count, new LotComparer());

                string currLotNo = "";

                curGoodIndex = 0;
                page = 0;
                pagepos = 0;
                pos = 0;
                len = 0;
                count = 0;
                index = 1;
                int datalen = 0;
                lotindex = 0;
                curlotindex = 0;

                try
                {
                    // The extra pass with k equal to Count writes out the last pending record and
                    // then breaks.
                    for (int k = 0; k <= glotlist.Count; k++)
                    {
                        if (k < glotlist.Count)
                        {
                            sBm = glotlist[k].strbm;
                            sLot = glotlist[k].strlotno;
                            lotindex = glotlist[k].nitemindex;
                            sProductDate = glotlist[k].strProductDate;
                            sExpireDate = glotlist[k].strExpireDate;

                        }
                        // A pending record is written when the goods ordinal or the lot changes,
                        // and also at the end of the list.
                        if (k == glotlist.Count || (lotindex != curlotindex || (!sLot.Equals(currLotNo) && currLotNo.Length > 0)))
                        {
                            if (len > 0)
                            {
                                if (page + len > pagesize)
                                {
                                    for (int i = 0; i < pagesize - page; i++)
                                    {
                                        lotFile.WriteByte(0);
                                    }
                                    // Same page handling as the goods file, except that pos is
                                    // patched into bytes 6 to 9.
                                    if (pos == pagepos)
                                    {
                                        pos = (curGoodIndex + 1) * pagesize;
                                        sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(pos));
                                        buff[6] = sendbyte[3];
                                        buff[7] = sendbyte[2];
                                        buff[8] = sendbyte[1];
                                        buff[9] = sendbyte[0];
                                    }

                                    lotFile.Write(buff, 0, len);

                                    page = len;

                                    curGoodIndex++;
                                    pagepos = curGoodIndex * pagesize;
                                    pagepos = pagepos + len;
                                }
                                else
                                {

                                    lotFile.Write(buff, 0, len);
                                    page = page + len;
                                    pagepos = pagepos + len;
                                }
                            }
                            if (k == glotlist.Count)
                            {
                                break;
                            }
                        }

                        // goodindex starts at 1, so the first entry never matches the initial
                        // state (0 and empty). Later, an entry with the same goods and lot adds
                        // its quantity to the pending record, rewriting bytes 10 to 13 at datalen.
                        if (lotindex == curlotindex && sLot.Equals(currLotNo))
                        {
                            ldblstockqty += glotlist[k].nstockqty;

                            sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(ldblstockqty));
                            buff[datalen] = sendbyte[3];
                            buff[datalen + 1] = sendbyte[2];
                            buff[datalen + 2] = sendbyte[1];
                            buff[datalen + 3] = sendbyte[0];

                            count++;
                        }
                        else
                        {
                            len = 0;

                            count = 0;
                            ldblstockqty = 0;

                            Array.Clear(buff, 0, buff.Length);
                            // Byte 1 is a placeholder and is replaced by the text length once the
                            // strings are written.
                            buff[len] = 208;
                            len++;
                            buff[len] = 1;
                            index = len;
                            len++;

                            // pos moves only when the goods ordinal changes, so every lot of one
                            // goods points to that goods' first lot record.
                            if (lotindex != curlotindex)
                            {
                                pos = pagepos;
                            }
                            sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(lotindex));
                            buff[len] = sendbyte[3];
                            buff[len + 1] = sendbyte[2];
                            buff[len + 2] = sendbyte[1];
                            buff[len + 3] = sendbyte[0];
                            len += 4;
                            sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(pos));
                            buff[len] = sendbyte[3];
                            buff[len + 1] = sendbyte[2];
                            buff[len + 2] = sendbyte[1];
                            buff[len + 3] = sendbyte[0];
                            len += 4;

                            datalen = len;
                            ldblstockqty = glotlist[k].nstockqty;
                            sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(ldblstockqty));
                            buff[len] = sendbyte[3];
                            buff[len + 1] = sendbyte[2];
                            buff[len + 2] = sendbyte[1];
                            buff[len + 3] = sendbyte[0];
                            len += 4;

                            sendbyte = encoding.GetBytes(sLot);
                            for (int i = 0; i < sendbyte.Length; i++)
                            {
                                buff[len + i] = sendbyte[i];
                            }

                            bmlen2 = sendbyte.Length;
                            len += sendbyte.Length;

                            buff[len] = 9;
                            len += 1;
                            bmlen2 += 1;

                            sendbyte = encoding.GetBytes(sProductDate);
                            if (sendbyte.Length != 0)
                            {
                                for (int i = 0; i < sendbyte.Length; i++)
                                {
                                    buff[len + i] = sendbyte[i];
                                }
                                bmlen2 += sendbyte.Length;
                                len += sendbyte.Length;
                            }

                            buff[len] = 9;
                            len += 1;
                            bmlen2 += 1;

                            sendbyte = encoding.GetBytes(sExpireDate);
                            if (sendbyte.Length != 0)
                            {
                                for (int i = 0; i < sendbyte.Length; i++)
                                {
                                    buff[len + i] = sendbyte[i];
                                }
                                bmlen2 += sendbyte.Length;
                                len += sendbyte.Length;
                            }
                            // bmlen2 counts the lot, both dates and the three separator and
                            // terminator bytes. A 2-byte lot with two 8-byte dates gives
                            // 2+1+8+1+8+1 = 21, so the record is 14+21 = 35 bytes.
                            buff[len] = 0;
                            bmlen2 += 1;
                            len += 1;

                            buff[index] = (byte)bmlen2;
                            count++;

                            currLotNo = sLot;
                            curlotindex = lotindex;
                        }

                    }
                }
                catch (System.Exception er)
                {
                    // A failure in the lot pass returns -2 after closing the lot file, and the
                    // index file is not written.
                    return -2;
                }
                finally
                {
                    lotFile.Flush();
                    lotFile.Close();
                }
            }





            // Index records are laid out as follows: byte 0 is (3<<6) XOR (goods id bytes plus
            // one), byte 1 is the number of offsets, then come the goods id and a zero, followed
            // by one four-byte goods-file offset per entry.
            if (bIndex)
            {
                indexFile = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);

                //sort
                goodlist.Sort(0, goodlist.Count, new InexComparer());

                curindex = "";

                curGoodIndex = 0;
                page = 0;
                pagepos = 0;
                len = 0;
                count = 0;
                index = 1;

                try
                {
                    for (int k = 0; k <= goodlist.Count; k++)
                    {
                        if (k < goodlist.Count)
                        {
                            sBm = goodlist[k].strGoodsNum;
                        }
                        // A pending index record is written when the goods id changes and at the
                        // extra final pass.
                        if (k == goodlist.Count || (!(sBm.Equals(curindex)) && curindex.Length > 0))
                        {
                            if (len > 0)
                            {
                                // Overflow here pads to the next page without any patching, since
                                // index records store no offsets to themselves.
                                if (page + len > pagesize)
                                {
                                    for (int i = 0; i < pagesize - page; i++)
                                    {
                                        indexFile.WriteByte(0);
                                    }

                                    indexFile.Write(buff, 0, len);

                                    page = len;

                                    curGoodIndex++;
                                }
                                else
                                {
                                    indexFile.Write(buff, 0, len);
                                    page = page + len;
                                }
                            }
                            if (k == goodlist.Count)
                            {
                                break;
                            }
                        }

                        // A repeated goods id appends another four-byte offset and raises the
                        // count in byte 1; two entries for "123" give byte 1 = 2 and two offsets.
                        if (sBm.Equals(curindex))
                        {
                            buff[index] = (byte)(count + 1);
                            sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(goodlist[k].nIndex));
                            buff[len] = sendbyte[3];
                            buff[len + 1] = sendbyte[2];
                            buff[len + 2] = sendbyte[1];
                            buff[len + 3] = sendbyte[0];
                            len += 4;

                            count++;
                        }
                        else
                        {
                            len = 0;

                            count = 0;

                            Array.Clear(buff, 0, buff.Length);
                            // For ids shorter than 64 bytes the XOR only sets the low bits; "123"
                            // gives 0xC0 XOR 4 = 0xC4 after the rewrite below.
                            buff[len] = 3 << 6;
                            iBmLen = len;
                            buff[len] = (byte)(buff[len] ^ sBm.Length);
                            len++;
                            buff[len] = 1;
                            index = len;
                            len++;
                            sendbyte = encoding.GetBytes(sBm);
                            buff[iBmLen] = (3 << 6);
                            buff[iBmLen] = (byte)(buff[iBmLen] ^ (sendbyte.Length + 1));
                            for (int i = 0; i < sendbyte.Length; i++)
                            {
                                buff[len + i] = sendbyte[i];
                            }
                            len = len + sendbyte.Length;
                            buff[len] = 0;
                            len++;
                            bmlen2 = sendbyte.Length;


                            sendbyte = System.BitConverter.GetBytes(Convert.ToInt32(goodlist[k].nIndex));
                            buff[len] = sendbyte[3];
                            buff[len + 1] = sendbyte[2];
                            buff[len + 2] = sendbyte[1];
                            buff[len + 3] = sendbyte[0];
                            len += 4;

                            count++;

                            curindex = sBm;
                        }

                    }
                }
                catch (System.Exception er)
                {
                    // A failure in the index pass returns -2 after closing the index file.
                    return -2;
                }
                finally
                {
                    indexFile.Flush();
                    indexFile.Close();
                }
            }

            // On success the result is the number of input rows, not the number of goods records
            // written.
            return dt.Rows.Count;
        }


    }
}
