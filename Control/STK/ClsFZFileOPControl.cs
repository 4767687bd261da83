/*
 * Builds three binary files from query results: a goods file with an index of goods IDs, a bill
 * file, and a scan-data file. Records are assembled byte by byte in reusable buffers, with strings
 * encoded in the system default encoding. Length bytes count the encoded bytes plus a 0x00
 * terminator, and 4-byte integers are stored high byte first. Prices and quantities are multiplied
 * by 100 and rounded to whole numbers. The goods, index and scan-data files pack records into
 * 4096-byte blocks and pad each block's tail with zeros, so no record crosses a block boundary.
 * getGoodsFileIndex collects each goods record's file offset while it writes and sorts those
 * offsets into the index file only afterwards, and every method returns a row or record count on
 * success and a negative code on failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using DBAccess.EAI;

namespace Control.STK
{
    public class ClsFZFileOPControl : ClsDataOPControl
    {
        /// <summary>
        /// One index entry: a goods ID, its encoded byte length (the first sort key) and the file
        /// offset of the goods record that carries it.
        /// </summary>
        private class GoodsIndex
        {
            public string strGoodsNum;
            public int nIndex;
            public int nLen;
            public GoodsIndex(string num, int len, int index)
            {
                strGoodsNum = num;
                nLen = len;
                nIndex = index;
            }
        }
        /// <summary>
        /// Orders entries by encoded length first and then by string.CompareTo, which uses the
        /// current culture. All 3-byte IDs therefore precede any 4-byte ID, and equal IDs end up
        /// next to each other.
        /// </summary>
        class InexComparer : IComparer<GoodsIndex>
        {
            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                if (x.nLen == y.nLen)
                    return x.strGoodsNum.CompareTo(y.strGoodsNum);
                else
                    return x.nLen - y.nLen;
            }
        }
        /// <summary>
        /// Writes each goods row into filepathname and an index of goods IDs into
        /// filePathNameIndex. It returns the number of rows read, -1 when no table comes back, or
        /// -2 when writing either file fails.
        /// </summary>
        public int getGoodsFileIndex(bool isLocal,string filepathname, string filePathNameIndex)
        {
            DataTable dtData = null;

            // isLocal picks the data source and also decides below whether text fields are
            // trimmed: only data from getDBGoodsinfoData is trimmed.
            if (isLocal)
            {
                dtData = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
                dtData = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);

            if (dtData == null) return -1;

            Encoding temp = Encoding.Default;
            try
            {
                if (File.Exists(filepathname))
                    File.Delete(filepathname);
            }
            catch { }
            // Errors deleting the old files are ignored because FileMode.Create truncates anyway.
            // A file that cannot be opened makes this constructor throw outside any catch,
            // straight to the caller.
            FileStream fs = new FileStream(filepathname, FileMode.Create);
            // Always true here, so the index list is built and the index file is written.
            bool CreateIndexFile = true;
            FileStream fsIndex = null;
            List<GoodsIndex> listGoodIndex = null;
            if (CreateIndexFile)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                        File.Delete(filePathNameIndex);
                }
                catch
                {
                }
                listGoodIndex = new List<GoodsIndex>();
            }
            GoodsIndex good;
            int index = 0;
            int ibarLen, iNumLen, iNameLen, ispecLen, iBatchLen, iunitsLen, iSerLen, iLineLen;
            double qty = 0, inprice, foutprice1, foutprice2;
            byte[] bData;
            // Holds one record at a time and is cleared for each row, so the length byte of an
            // empty string stays 0. A record longer than 1024 bytes throws inside the try and ends
            // the method with -2.
            byte[] buffer = new byte[1024];
            string strBar = String.Empty;
            string strGoodsNum = String.Empty;
            string strGoodsName = String.Empty;
            string strSpec = String.Empty;
            string strBatch = String.Empty;
            string strUnits = String.Empty;
            string strSerial = String.Empty;
            string strLine = String.Empty;
            // File offset of the first record in the current run of equal barcodes. Every record
            // in that run stores this value as its back-offset.
            int nGlong = 0;
            int ilg = 0;
            int blong = 0;
            // nBlock counts the 4096-byte blocks already filled. bIndex is the file offset where
            // the next record would start, and nsize is the number of bytes used in the current
            // block.
            int nBlock = 0;
            int bIndex = 0;
            string strLastBar = String.Empty;
            string strLastGoodsNum = String.Empty;
            int curIndex = 0;
            int nsize = 0;

            // Goods names are cut to this many encoded bytes: 36, unless
            // ClsGlobal.defaultGoodsNameLen is positive.
            int iMaxNameLen = 36;
            if (ClsGlobal.defaultGoodsNameLen > 0)
                iMaxNameLen =ClsGlobal.defaultGoodsNameLen;

            try
            {
                foreach (DataRow dRow in dtData.Rows)
                {
                    index = 0;
                    strBar = string.Empty;
                    strGoodsNum = string.Empty;
                    strGoodsName = String.Empty;
                    strSpec = String.Empty;
                    strBatch = String.Empty;
                    strUnits = String.Empty;
                    strSerial = String.Empty;
                    strLine = String.Empty;
                    Array.Clear(buffer, 0, buffer.Length);
                    qty = 0;
                    inprice = 0;
                    foutprice1 = 0;

                    // The DataRow indexer returns DBNull rather than null for an empty cell, and
                    // DBNull.ToString() is an empty string, so the field stays empty. A missing
                    // column throws and gives -2.
                    if (dRow["cbarcode"] != null)
                    {
                        strBar = dRow["cbarcode"].ToString();
                        if(!isLocal)
                            strBar = strBar.Trim();
                    }
                    if (dRow["cgoodsID"] != null)
                    {
                        strGoodsNum = dRow["cgoodsID"].ToString();
                        if (!isLocal)
                            strGoodsNum = strGoodsNum.Trim();
                    }
                    if (dRow["cbatch"] != null)
                    {
                        strBatch = dRow["cbatch"].ToString();
                        if (!isLocal)
                            strBatch = strBatch.Trim();
                    }
                    if (dRow["cgoodsname"] != null)
                    {
                        strGoodsName = dRow["cgoodsname"].ToString();
                        if (!isLocal)
                            strGoodsName = strGoodsName.Trim();
                    }
                    if (dRow["cspec"] != null)
                    {
                        strSpec = dRow["cspec"].ToString();
                        if (!isLocal)
                            strSpec = strSpec.Trim();
                    }
                    if (dRow["cunits"] != null)
                    {
                        strUnits = dRow["cunits"].ToString();
                        if (!isLocal)
                            strUnits = strUnits.Trim();
                    }
                    // strSerial carries cProductDate and strLine carries cExpireDate. They are
                    // written as the last two strings of the record.
                    if (dRow["cProductDate"] != null)
                    {
                        strSerial = dRow["cProductDate"].ToString();
                        if (!isLocal)
                            strSerial = strSerial.Trim();
                    }
                    if (dRow["cExpireDate"] != null)
                    {
                        strLine = dRow["cExpireDate"].ToString();
                        if (!isLocal)
                            strLine = strLine.Trim();
                    }
                    // Parsed with the current culture's number format and scaled by 100, so "12.5"
                    // becomes 1250. Text that is not a number throws and gives -2.
                    if (dRow["famount"] != null && dRow["famount"].ToString().Length > 0)
                    {
                        qty = double.Parse(dRow["famount"].ToString());
                        qty *= 100;
                    }
                    if (dRow["finprice"] != null && dRow["finprice"].ToString().Length > 0)
                    {
                        inprice = double.Parse(dRow["finprice"].ToString());
                        inprice *= 100;
                    }
                    if (dRow["foutprice_1"] != null && dRow["foutprice_1"].ToString().Length > 0)
                    {
                        foutprice1 = double.Parse(dRow["foutprice_1"].ToString());
                        foutprice1 *= 100;
                    }
                    if (dRow["foutprice_2"] != null && dRow["foutprice_2"].ToString().Length > 0)
                    {
                        foutprice2 = double.Parse(dRow["foutprice_2"].ToString());
                    }
                    // Only the first of several consecutive rows with the same barcode and goods
                    // ID is written. The same pair appearing again after other rows makes a new
                    // record.
                    if (!strBar.Equals(strLastBar) || !strGoodsNum.Equals(strLastGoodsNum))
                    {
                        curIndex++;
                    }
                    if (!strBar.Equals(strLastBar) || !strGoodsNum.Equals(strLastGoodsNum))
                    {
                        // Byte 0 has its top bit set and holds the goods ID length. Bytes 1 to 7
                        // hold the barcode, name, spec, batch, units, cProductDate and cExpireDate
                        // lengths. These character counts are replaced below by encoded length +
                        // 1, or stay 0 for an empty string.
                        buffer[index] = 0x80;
                        iNumLen = index;
                        buffer[index] ^= (byte)strGoodsNum.Length;
                        index++;

                        buffer[index] = (byte)strBar.Length;
                        ibarLen = index;
                        index++;

                        buffer[index] = (byte)strGoodsName.Length;
                        iNameLen = index;
                        index++;

                        buffer[index] = (byte)strSpec.Length;
                        ispecLen = index;
                        index++;

                        buffer[index] = (byte)strBatch.Length;
                        iBatchLen = index;
                        index++;

                        buffer[index] = (byte)strUnits.Length;
                        iunitsLen = index;
                        index++;

                        buffer[index] = (byte)strSerial.Length;
                        iSerLen = index;
                        index++;

                        buffer[index] = (byte)strLine.Length;
                        iLineLen = index;
                        index++;

                        // A new barcode starts a run at bIndex, the offset this record will have
                        // if it fits in the current block. The block-overflow branch below moves
                        // that offset if it does not fit.
                        if (!strBar.Equals(strLastBar))
                        {
                            strLastBar = strBar;
                            nGlong = bIndex;
                        }

                        // BitConverter gives little-endian bytes on the usual platforms, so
                        // copying bData[3] down to bData[0] stores the value high byte first. The
                        // record's fixed part is the 8 length bytes plus four such integers: 24
                        // bytes.
                        bData = BitConverter.GetBytes(Convert.ToInt32(nGlong));
                        buffer[index] = bData[3];
                        buffer[index + 1] = bData[2];
                        buffer[index + 2] = bData[1];
                        buffer[index + 3] = bData[0];
                        index += 4;

                        // Convert.ToInt32 rounds the scaled value to the nearest whole number,
                        // with ties going to the even number. It throws OverflowException beyond
                        // the int range, which ends the method with -2.
                        bData = BitConverter.GetBytes(Convert.ToInt32(inprice));
                        buffer[index] = bData[3];
                        buffer[index + 1] = bData[2];
                        buffer[index + 2] = bData[1];
                        buffer[index + 3] = bData[0];
                        index += 4;
                        bData = BitConverter.GetBytes(Convert.ToInt32(foutprice1));
                        buffer[index] = bData[3];
                        buffer[index + 1] = bData[2];
                        buffer[index + 2] = bData[1];
                        buffer[index + 3] = bData[0];
                        index += 4;

                        bData = BitConverter.GetBytes(Convert.ToInt32(qty));
                        buffer[index] = bData[3];
                        buffer[index + 1] = bData[2];
                        buffer[index + 2] = bData[1];
                        buffer[index + 3] = bData[0];
                        index += 4;
                        // Strings follow the fixed part in this order: barcode, goods ID, name,
                        // spec, batch, units, cProductDate, cExpireDate, each ending with 0x00.
                        // Each length byte is the encoded byte count + 1, and the (byte) cast
                        // keeps only its low 8 bits.
                        if (strBar.Length > 0)
                        {
                            bData = temp.GetBytes(strBar);
                            buffer[ibarLen] = (byte)(bData.Length + 1);
                            for (int i = 0; i < bData.Length; i++)
                            {
                                buffer[index + i] = bData[i];
                            }
                            index += bData.Length;
                            buffer[index] = 0x00;
                            index++;
                        }
                        if (strGoodsNum.Length >0)
                        {
                            bData = temp.GetBytes(strGoodsNum);
                            // 0x80 XOR (bytes + 1): a 4-byte ID such as "A123" gives 0x80 ^ 5 =
                            // 0x85. ilg keeps the byte count for the index, and ilg 0 means no
                            // index entry.
                            buffer[iNumLen] = 0x80;
                            buffer[iNumLen] ^= (byte)(bData.Length + 1);
                            for (int i = 0; i < bData.Length; i++)
                            {
                                buffer[index + i] = bData[i];
                            }
                            index += bData.Length;
                            buffer[index] = 0x00;
                            index++;
                            ilg = bData.Length;
                        }
                        else
                            ilg = 0;

                        
                        if (strGoodsName.Length > 0)
                        {
                            bData = temp.GetBytes(strGoodsName);
                            // A longer name is cut to iMaxNameLen bytes. With the default of 36, a
                            // 40-byte name writes 36 bytes and length byte 37.
                            if (bData.Length > iMaxNameLen)
                            {
                                buffer[iNameLen] = (byte)(iMaxNameLen + 1);
                                for (int i = 0; i < iMaxNameLen; i++)
                                {
                                    buffer[index + i] = bData[i];
                                }
                                index += iMaxNameLen;
                            }
                            else
                            {
                                buffer[iNameLen] = (byte)(bData.Length + 1);
                                for (int i = 0; i < bData.Length; i++)
                                {
                                    buffer[index + i] = bData[i];
                                }
                                index += bData.Length;
                            }
                            buffer[index] = 0x00;
                            index++;
                        }

                        if (strSpec.Length > 0)
                        {
                            bData = temp.GetBytes(strSpec);
                            buffer[ispecLen] = (byte)(bData.Length + 1);
                            for (int i = 0; i < bData.Length; i++)
                            {
                                buffer[index + i] = bData[i];
                            }
                            index += bData.Length;
                            buffer[index] = 0x00;
                            index++;
                        }

                        if (strBatch.Length > 0)
                        {
                            bData = temp.GetBytes(strBatch);
                            buffer[iBatchLen] = (byte)(bData.Length + 1);
                            for (int i = 0; i < bData.Length; i++)
                            {
                                buffer[index + i] = bData[i];
                            }
                            index += bData.Length;
                            buffer[index] = 0x00;
                            index++;
                        }

                        if (strUnits.Length > 0)
                        {
                            bData = temp.GetBytes(strUnits);
                            buffer[iunitsLen] = (byte)(bData.Length + 1);
                            for (int i = 0; i < bData.Length; i++)
                            {
                                buffer[index + i] = bData[i];
                            }
                            index += bData.Length;
                            buffer[index] = 0x00;
                            index++;
                        }

                        if (strSerial.Length > 0)
                        {
                            bData = temp.GetBytes(strSerial);
                            buffer[iSerLen] = (byte)(bData.Length + 1);
                            for (int i = 0; i < bData.Length; i++)
                            {
                                buffer[index + i] = bData[i];
                            }
                            index += bData.Length;
                            buffer[index] = 0x00;
                            index++;
                        }
                        if (strLine.Length > 0)
                        {
                            bData = temp.GetBytes(strLine);
                            buffer[iLineLen] = (byte)(bData.Length + 1);
                            for (int i = 0; i < bData.Length; i++)
                            {
                                buffer[index + i] = bData[i];
                            }
                            index += bData.Length;
                            buffer[index] = 0x00;
                            index++;
                        }
                        // The pair just written becomes the comparison point for the next row.
                        blong++;
                        strLastGoodsNum = strGoodsNum;
                        strLastBar = strBar;
                        // A record that would run past the current 4096-byte block starts the next
                        // block after zero padding. For example, nsize 4070 and a 50-byte record
                        // give 26 zero bytes, the record at offset 4096, and then nsize 50.
                        if (nsize + index > 4096)
                        {
                            for (int i = 0; i < 4096 - nsize; i++)
                                fs.WriteByte(0x00);
                            // A record that starts a barcode run moves to the new block, so its
                            // back-offset must follow it there.
                            if (nGlong == bIndex)
                            {
                                nGlong = (nBlock + 1) * 4096;
                                bData = BitConverter.GetBytes(Convert.ToInt32(nGlong));
                                // iLineLen is 7, so these are bytes 8 to 11, the back-offset
                                // field.
                                buffer[iLineLen + 1] = bData[3];
                                buffer[iLineLen + 2] = bData[2];
                                buffer[iLineLen + 3] = bData[1];
                                buffer[iLineLen + 4] = bData[0];
                            }
                            fs.Write(buffer, 0, index);
                            nsize = index;
                            nBlock++;
                            // bIndex is set to the new block's start before the index entry is
                            // made, so the entry points at the record itself and not at the
                            // padding.
                            bIndex = nBlock * 4096;
                            if (CreateIndexFile && ilg > 0)
                            {
                                good = new GoodsIndex(strGoodsNum, ilg, bIndex);
                                listGoodIndex.Add(good);
                            }
                            bIndex += index;
                        }
                        else
                        {
                            // Only records with a non-empty goods ID get an index entry.
                            if (CreateIndexFile && ilg > 0)
                            {
                                good = new GoodsIndex(strGoodsNum, ilg, bIndex);
                                listGoodIndex.Add(good);
                            }

                            fs.Write(buffer, 0, index);
                            nsize += index;
                            bIndex += index;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The first write error stops the pass. The goods file keeps the records written
                // so far, and no new index file is made.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "Ð´ÎÄ¼þ³ö´í£¡", ex.Message, ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                fs.Flush();
                fs.Close();
            }
            // The index pass runs only after the goods file is closed, and it works from the
            // offsets collected above.
            if(CreateIndexFile)
            {
                try
                {
                    fsIndex = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "Ð´ÎÄ¼þ³ö´í£¡", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                // After sorting, all entries for one goods ID are adjacent, which the grouping
                // loop below relies on.
                listGoodIndex.Sort(0,listGoodIndex.Count, new InexComparer());
                string strLastGoods = string.Empty;
                nBlock = 0;
                nsize = 0;
                index = 0;
                blong = 0;
                ibarLen = 1;
                try
                {
                    // Runs one step past the last entry (i == Count) so the last group gets
                    // written. An empty list writes nothing and leaves an empty index file.
                    for (int i = 0; i <= listGoodIndex.Count; i++)
                    {
                        if (i < listGoodIndex.Count)
                        {
                            strGoodsNum = listGoodIndex[i].strGoodsNum;
                        }
                        // A change of goods ID writes the group built so far. strLastGoods is
                        // empty only before the first group.
                        if (i == listGoodIndex.Count || (!strGoodsNum.Equals(strLastGoods) && strLastGoods.Length > 0))
                        {
                            if (index > 0)
                            {
                                // Same 4096-byte block rule as the goods file, but offsets inside
                                // the index file are not tracked.
                                if (nsize + index > 4096)
                                {
                                    for (int ii = 0; ii < 4096 - nsize; ii++)
                                        fsIndex.WriteByte(0x00);
                                    fsIndex.Write(buffer, 0, index);
                                    nsize = index;
                                    nBlock++;
                                }
                                else
                                {
                                    fsIndex.Write(buffer, 0, index);
                                    nsize += index;
                                }
                            }
                            if (i == listGoodIndex.Count)
                                break;
                        }
                        // A repeat of the current ID appends another 4-byte offset and sets byte 1
                        // to the new count, so a third occurrence sets it to 3.
                        if (strGoodsNum.Equals(strLastGoods))
                        {
                            buffer[ibarLen] = (byte)(blong + 1);
                            bData = BitConverter.GetBytes(Convert.ToInt32(listGoodIndex[i].nIndex));
                            buffer[index] = bData[3];
                            buffer[index + 1] = bData[2];
                            buffer[index + 2] = bData[1];
                            buffer[index + 3] = bData[0];
                            index += 4;
                            blong++;
                        }
                        else
                        {
                            // A new ID starts a group record: byte 0 is 0xC0 XOR (ID bytes + 1)
                            // and byte 1 is the number of offsets. Then come the ID bytes, 0x00
                            // and the big-endian offsets. A 5-byte ID with 2 records gives C6 02,
                            // the 5 ID bytes, 00 and 8 offset bytes: 16 bytes in all.
                            index = 0;
                            blong = 0;
                            Array.Clear(buffer, 0, buffer.Length);

                            buffer[index] = 0xC0;

                            iNumLen = index;
                            buffer[index] ^= (byte)strGoodsNum.Length;
                            index++;

                            buffer[index] = 1;
                            ibarLen = index;
                            index++;

                            bData = temp.GetBytes(strGoodsNum);
                            buffer[iNumLen] = 0xC0;
                            buffer[iNumLen] ^= (byte)(bData.Length + 1);
                            for (int j = 0; j < bData.Length; j++)
                            {
                                buffer[index + j] = bData[j];
                            }
                            index += bData.Length;
                            buffer[index] = 0x00;
                            index++;
                            ilg = bData.Length;

                            bData = BitConverter.GetBytes(Convert.ToInt32(listGoodIndex[i].nIndex));
                            buffer[index] = bData[3];
                            buffer[index + 1] = bData[2];
                            buffer[index + 2] = bData[1];
                            buffer[index + 3] = bData[0];
                            index += 4;
                            blong++;
                            strLastGoods = strGoodsNum;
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
                    fsIndex.Flush();
                    fsIndex.Close();
                }
            }
            // Counts table rows, including rows that repeated the previous barcode and goods ID
            // and wrote no record.
            return dtData.Rows.Count;
        }

        /// <summary>
        /// Writes the rows of the BILLS query as one block per run of equal cBillNo values. It
        /// returns the row count, -1 when the query gives no table, -3 when the old file cannot be
        /// deleted, or -2 when writing fails.
        /// </summary>
        public int get_BillFile(byte ctype,bool isLocal, string filepathname)
        {
            DataTable dtData = null;
           
           string strSQL = getDatasinfoSQL("BILLS", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            // The SQL comes from getDatasinfoSQL and runs on ClsGlobal.objTempDataConnect.
            dtData = ClsGlobal.objTempDataConnect.DataQuery(strSQL);

            if (dtData == null) return -1;

            Encoding temp = Encoding.Default;
            try
            {
                if (File.Exists(filepathname))
                    File.Delete(filepathname);
            }
            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                Boundary.BRATANIA.ClsFormInfo.LogInfo(filepathname);
                return -3;
            }

            // Opened outside the try, so a failure to create the file reaches the caller as an
            // exception.
            FileStream s = new FileStream(filepathname, FileMode.Create);
            byte[] bData;
            // Each bill is built in three buffers (head, 12-byte item entries and concatenated
            // goods IDs) and written only when the next bill starts or the rows run out. The item
            // offsets can be finished only once the head and entry sizes are known. infobuffer
            // holds 68,266 entries, and more throws and gives -2.
            byte[] headbuffer = new byte[1024];
            byte[] infobuffer = new byte[1024 * 100 * 8];
            byte[] sbuffer = new byte[1024 * 100 * 8 * 2];
            int headlong = 0;
            int infolong = 0;
            int soflong = 0;
            int i = 0;
            int rr, rsof;
            double qty1 = 0;
            string strBillNo = String.Empty;
            string strGoodsNum = String.Empty;
            string strBar = String.Empty;
            int infoc = 0;
            int itc = 0;
            string strLastStu = string.Empty;
            DataRow dr =null;
            bool newBill = false;
            bool newStaff = false;
            try
            {
                // Runs one step past the last row. With j == Count only the pending bill is
                // written, and the loop breaks before dr is read.
                for (int j = 0; j <= dtData.Rows.Count; j++)
                {
                    newBill = false;
                    newStaff = false;
                    if (j == dtData.Rows.Count)
                    {
                        newBill = true;
                    }
                    else
                    {
                        dr = dtData.Rows[j];
                        strBillNo = string.Empty;
                        if (dr["cBillNo"] != null)
                        {
                            strBillNo = dr["cBillNo"].ToString();
                        }
                        // newStaff starts a new head on any change of bill number. newBill writes
                        // the previous bill only if that bill had a non-empty number.
                        if (!strLastStu.Equals(strBillNo))
                        {
                            newStaff = true;
                        }
                        if (!strLastStu.Equals(strBillNo) && strLastStu.Length > 0)
                        {
                            newBill = true;
                        }
                    }
                    if (newBill)
                    {
                        rr = headlong + infolong + soflong;
                        i = 4;
                        // The item count goes into head bytes 4 to 7, high byte first.
                        bData = BitConverter.GetBytes(itc);
                        headbuffer[i] = bData[3];
                        headbuffer[i + 1] = bData[2];
                        headbuffer[i + 2] = bData[1];
                        headbuffer[i + 3] = bData[0];

                        // Each entry's stored offset is relative to the string buffer. Adding rr
                        // (head length + entries length) makes it relative to the start of this
                        // bill's head. With a 32-byte head and 3 items (36 bytes), the first
                        // item's string starts at 68.
                        rsof = Convert.ToInt32(infolong / 12);

                        rr = headlong + infolong;
                        for (int j1 = 0; j1 < rsof; j1++)
                        {
                            i = j1 * 12;
                            // Reads the stored 4 bytes back as a big-endian integer before adding
                            // rr.
                            bData = BitConverter.GetBytes(infobuffer[i] * 256 * 256 * 256 + infobuffer[i + 1] * 256 * 256 + infobuffer[i + 2] * 256 + infobuffer[i + 3] + rr);
                            infobuffer[i] = bData[3];
                            infobuffer[i + 1] = bData[2];
                            infobuffer[i + 2] = bData[1];
                            infobuffer[i + 3] = bData[0];
                        }
                        // Head, entries and strings are written back to back with nothing between
                        // them.
                        s.Write(headbuffer, 0, headlong);
                        s.Write(infobuffer, 0, infolong);
                        s.Write(sbuffer, 0, soflong);
                        if (j == dtData.Rows.Count)
                            break;

                    }
                    // Clears all three buffers and begins the head: marker bytes 99 99 99 9C, then
                    // four bytes for the item count (filled in when the bill is written), then the
                    // bill number's encoded bytes.
                    if (newStaff)
                    {
                        headlong = 0;
                        infolong = 0;
                        soflong = 0;
                        itc = 0;
                        Array.Clear(headbuffer, 0, headbuffer.Length);
                        Array.Clear(infobuffer, 0, infobuffer.Length);
                        Array.Clear(sbuffer, 0, sbuffer.Length);
                        strLastStu = strBillNo;
                        i = headlong;
                        headbuffer[i] = 0x99;
                        i++;
                        headbuffer[i] = 0x99;
                        i++;
                        headbuffer[i] = 0x99;
                        i++;
                        headbuffer[i] = 0x9C;
                        i++;
                        headbuffer[i] = 0x0;
                        i++;
                        headbuffer[i] = 0x0;
                        i++;
                        headbuffer[i] = 0x0;
                        i++;
                        headbuffer[i] = 0x0;
                        i++;
                        if (strBillNo.Length > 0)
                        {
                            bData = temp.GetBytes(strBillNo);
                            for (int ii = 0; ii < bData.Length; ii++)
                            {
                                headbuffer[i + ii] = bData[ii];
                            }
                            i += bData.Length;
                        }
                        // Pads with zeros counted from the character length up to 24. A
                        // 10-character bill number of single-byte characters takes 10 + 14 = 24
                        // bytes, making a 32-byte head.
                        for (int ii = strBillNo.Length; ii < 24; ii++)
                        {
                            headbuffer[i] = 0x00;
                            i++;
                        }
                        headlong = i;
                    }
                    strBar = String.Empty;
                    strGoodsNum = String.Empty;
                    qty1 = 0;
                    if (dr["cbarcode"] != null)
                    {
                        strBar = dr["cbarcode"].ToString();
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        strGoodsNum = dr["cgoodsID"].ToString();
                    }
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        qty1 = double.Parse(dr["famount"].ToString());
                        qty1 *= 100;
                    }
                    // Each entry is 12 bytes: the offset of its goods ID in the string buffer, the
                    // quantity × 100, the goods ID's character length, and three 0xFF bytes.
                    i = infolong;
                    bData = BitConverter.GetBytes(Convert.ToInt32(soflong));
                    infobuffer[i] = bData[3];
                    infobuffer[i + 1] = bData[2];
                    infobuffer[i + 2] = bData[1];
                    infobuffer[i + 3] = bData[0];
                    i += 4;
                    bData = BitConverter.GetBytes(Convert.ToInt32(qty1));
                    infobuffer[i] = bData[3];
                    infobuffer[i + 1] = bData[2];
                    infobuffer[i + 2] = bData[1];
                    infobuffer[i + 3] = bData[0];
                    i += 4;
                    infobuffer[i] = (byte)strGoodsNum.Length;
                    i += 1;
                    infobuffer[i] = 0xFF;
                    i += 1;
                    infobuffer[i] = 0xFF;
                    i += 1;
                    infobuffer[i] = 0xFF;
                    i += 1;
                    infolong += 12;

                    // Goods IDs are appended with no terminator.
                    i = soflong;

                    if (strGoodsNum.Length > 0)
                    {
                        bData = temp.GetBytes(strGoodsNum);
                        for (int ii = 0; ii < bData.Length; ii++)
                        {
                            sbuffer[i + ii] = bData[ii];
                        }
                        i += bData.Length;
                    }
                    soflong = i;
                    itc++;
                    infoc++;
                }
                // The return is inside the try, so the finally still flushes and closes the file.
                return dtData.Rows.Count;
            }
            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return -2;
            }
            finally
            {
                s.Flush();
                s.Close();
            }
        }

        /// <summary>
        /// 扫描数据文件名（写在 ClsGlobal.ssFileSaveDir 下）。
        /// </summary>
        public const string SCANDATAFILENAME = "SCANDATA.DLF";

        /// <summary>
        /// 把本次上传的扫描数据（本地 ScanInfo 表）筛选后写成 DLF 文件 ssFileSaveDir\SCANDATA.DLF，供之后的文本导出使用。
        /// 筛选：条码和自编码都为空的记录不写；isSum 为 true 时同一类型、单号、自编码、条码、批号的记录合并为一条，
        /// 数量相加，价格取最大值。记录按 4096 字节分块存放（记录不跨块，块尾补 0），与商品文件相同；每条记录：
        /// [0x80 异或(自编码字节数+1)][条码字节数+1][批号字节数+1][单号字节数+1][类型]
        /// [数量×100][价格×100]（各 4 字节，高字节在前），然后是条码、自编码、批号、单号（各以 0x00 结尾，空串不写）。
        /// </summary>
        /// <param name="isSum">是否合并相同商品的记录</param>
        /// <param name="prompt">结果说明</param>
        /// <returns>写入的记录数；-1 没有取到扫描数据，-2 写文件出错，-3 保存目录不存在或旧文件不能删除</returns>
        public int DownPos_FilterSCANDATA_Data(bool isSum, out string prompt)
        {
            string strSQL;
            if (isSum)
            {
                strSQL = "select nOrginType,cBill,cSelfID,cBarcode,cBatch,sum(nAmount) as nAmount,max(nPrice) as nPrice from ScanInfo "
                    + "group by nOrginType,cBill,cSelfID,cBarcode,cBatch order by nOrginType,cBill,cSelfID,cBarcode,cBatch";
            }
            else
            {
                strSQL = "select nOrginType,cBill,cSelfID,cBarcode,cBatch,nAmount,nPrice from ScanInfo order by ID";
            }
            // A null table means no data came back. An empty table still creates an empty file and
            // returns 0.
            DataTable dtData = ClsGlobal.objTempDataConnect.DataQuery(strSQL);
            if (dtData == null)
            {
                prompt = "取扫描数据出错";
                return -1;
            }

            // Checked before the delete, so a missing directory gives -3 with its own prompt
            // instead of a write error.
            if (!Directory.Exists(ClsGlobal.ssFileSaveDir))
            {
                prompt = "保存目录不存在:" + ClsGlobal.ssFileSaveDir;
                return -3;
            }
            string filepathname = Path.Combine(ClsGlobal.ssFileSaveDir, SCANDATAFILENAME);
            try
            {
                if (File.Exists(filepathname))
                    File.Delete(filepathname);
            }
            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                Boundary.BRATANIA.ClsFormInfo.LogInfo(filepathname);
                prompt = "文件不能删除:" + filepathname;
                return -3;
            }

            Encoding temp = Encoding.Default;
            byte[] buffer = new byte[1024];
            byte[] bData;
            int index;
            int nsize = 0;
            int count = 0;
            double qty, price;
            string strBar, strGoodsNum, strBatch, strBill;
            // Opened outside the try, so a failure to create the file is thrown to the caller.
            FileStream fs = new FileStream(filepathname, FileMode.Create);
            try
            {
                foreach (DataRow dRow in dtData.Rows)
                {
                    strBar = dRow["cBarcode"].ToString().Trim();
                    strGoodsNum = dRow["cSelfID"].ToString().Trim();
                    // A record with neither barcode nor self ID names no goods and is left out.
                    if (strBar.Length == 0 && strGoodsNum.Length == 0)
                        continue;
                    strBatch = dRow["cBatch"].ToString().Trim();
                    strBill = dRow["cBill"].ToString().Trim();
                    qty = 0;
                    price = 0;
                    if (dRow["nAmount"].ToString().Length > 0)
                        qty = Convert.ToDouble(dRow["nAmount"]) * 100;
                    if (dRow["nPrice"].ToString().Length > 0)
                        price = Convert.ToDouble(dRow["nPrice"]) * 100;

                    Array.Clear(buffer, 0, buffer.Length);
                    index = 0;
                    // Bytes 1 to 3 stay 0 until the barcode, batch and bill length bytes are
                    // filled in below. Byte 4 is nOrginType cast to a byte, which keeps only its
                    // low 8 bits.
                    buffer[index] = 0x80;
                    index++;
                    index += 3;
                    buffer[index] = (byte)Convert.ToInt32(dRow["nOrginType"]);
                    index++;

                    // Convert.ToInt32 rounds to the nearest whole number. It throws
                    // OverflowException beyond the int range, which ends with -2 and leaves the
                    // records written so far.
                    bData = BitConverter.GetBytes(Convert.ToInt32(qty));
                    buffer[index] = bData[3];
                    buffer[index + 1] = bData[2];
                    buffer[index + 2] = bData[1];
                    buffer[index + 3] = bData[0];
                    index += 4;
                    bData = BitConverter.GetBytes(Convert.ToInt32(price));
                    buffer[index] = bData[3];
                    buffer[index + 1] = bData[2];
                    buffer[index + 2] = bData[1];
                    buffer[index + 3] = bData[0];
                    index += 4;

                    // Each string's length byte counts its bytes plus the 0x00 terminator; an empty
                    // string keeps length 0 (the self ID keeps the bare 0x80) and writes nothing.
                    if (strBar.Length > 0)
                    {
                        bData = temp.GetBytes(strBar);
                        buffer[1] = (byte)(bData.Length + 1);
                        Array.Copy(bData, 0, buffer, index, bData.Length);
                        index += bData.Length;
                        buffer[index] = 0x00;
                        index++;
                    }
                    if (strGoodsNum.Length > 0)
                    {
                        bData = temp.GetBytes(strGoodsNum);
                        buffer[0] = (byte)(0x80 ^ (byte)(bData.Length + 1));
                        Array.Copy(bData, 0, buffer, index, bData.Length);
                        index += bData.Length;
                        buffer[index] = 0x00;
                        index++;
                    }
                    if (strBatch.Length > 0)
                    {
                        bData = temp.GetBytes(strBatch);
                        buffer[2] = (byte)(bData.Length + 1);
                        Array.Copy(bData, 0, buffer, index, bData.Length);
                        index += bData.Length;
                        buffer[index] = 0x00;
                        index++;
                    }
                    if (strBill.Length > 0)
                    {
                        bData = temp.GetBytes(strBill);
                        buffer[3] = (byte)(bData.Length + 1);
                        Array.Copy(bData, 0, buffer, index, bData.Length);
                        index += bData.Length;
                        buffer[index] = 0x00;
                        index++;
                    }

                    // Same block rule as the goods file: a record that does not fit in the rest of
                    // the 4096-byte block starts the next one.
                    if (nsize + index > 4096)
                    {
                        for (int i = 0; i < 4096 - nsize; i++)
                            fs.WriteByte(0x00);
                        fs.Write(buffer, 0, index);
                        nsize = index;
                    }
                    else
                    {
                        fs.Write(buffer, 0, index);
                        nsize += index;
                    }
                    // count leaves out rows skipped for having neither barcode nor self ID, so it
                    // can be lower than the row count.
                    count++;
                }
            }
            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                prompt = "写文件出错:" + filepathname;
                return -2;
            }
            finally
            {
                fs.Flush();
                fs.Close();
            }
            prompt = "扫描数据文件产生完成,总记录数" + count.ToString();
            return count;
        }
    }
}
