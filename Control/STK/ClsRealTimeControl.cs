/*
 * Encodes and decodes byte frames exchanged with a device. It has two validators, a matcher for FD
 * FC replies, several upload and query parsers, and several record builders. CheckData and
 * CheckWIFIData check the header bytes, recompute a 16-bit additive checksum and return a status
 * code: 0xF5 for a frame of the wrong shape, 0xFE for a checksum mismatch. The Analyse methods
 * read fields into ref parameters at fixed or type-dependent offsets, fill a four-byte header in
 * SendData, and log and report failure instead of throwing when an index runs past the array. The
 * ReturnGoodsInfo methods and ReturnLotInfo2 write one record into a caller-sized buffer from a
 * start index and return the next free index, so records can be appended one after another, with
 * name limits, decimal places and code pages taken from the shared ClsGlobal settings.
 */
using System;
using System.Data;
using System.Text;
using System.IO.Ports;
using System.Data.SqlClient;
using Microsoft.Win32;
using Boundary.BRATANIA;
using DBAccess.EAI;
namespace Control.STK
{
    /// <summary>
    /// Holds only static helpers; no member shown reads or writes instance state, so every method
    /// can be called without an instance even though the class derives from ClsCOMMonitorControl.
    /// </summary>
    public class ClsRealTimeControl : ClsCOMMonitorControl
    {
        /// <summary>
        /// Returns 0xF5 when the frame is too short or has an unexpected header, command or type,
        /// and 0xFE when the checksum disagrees. Otherwise it returns a code derived from the
        /// frame: 0x83 or 0x13 for the short 0x01-prefixed replies, 0x41 to 0x44 or 0x51 to 0x54
        /// for 0xFA data frames, and 0x00 to 0x04 or 0xFF for 0xFC frames. None of these success
        /// codes can be mistaken for either failure value.
        /// </summary>
        public static int CheckData(byte[] data, int nBytesCount)
        {
            // Every later branch reads data[0] to data[2], so anything shorter than three bytes is
            // rejected before any indexing.
            if (nBytesCount < 3)
                return 0xf5;
         
            //正常工作情况
            if ( 0x01 == data[0])
            {
                // A frame starting with 0x01 succeeds only when its third byte is 0x03 or 0x93;
                // any other third byte falls through to the 0xFD test below, which then fails
                // because data[0] is 0x01.
                if (0x03 == data[2])
                {
                    return (byte)(0x80 ^ data[2]);
                }
                else if (0x93 == data[2])
                {
                    // Flipping the top bit turns 0x03 into 0x83 in the branch above and 0x93 into
                    // 0x13 here, so the two accepted short replies map to distinct codes.
                    return (byte)(0x80 ^ data[2]);
                }

            }

            //正常工作情况
            if (0xfd != data[0])
                return 0xf5;

            // The second byte selects how the rest of the frame is checked; only 0xFA and 0xFC
            // lead anywhere but 0xF5.
            byte nCmd = data[1];
            switch (nCmd)
            {
                case 0xfa:

                    if (nBytesCount < 8)//0xFD,0xFA,nChannel,data.Length+10, 0x01,data,校验　
                        return 0xf5;
                    // The type byte at index 4 must be 1, 2, 3, 4 or one of 0x11 to 0x14; any
                    // other value is rejected before the checksum is computed.
                    if( 1 != data[4] && 2 != data[4] && 3 != data[4] && 4 != data[4] && 0x11 != data[4] && 0x12 != data[4] && 0x13 != data[4] && 0x14 != data[4] && 0x02 != data[4])
                        return 0xf5;
                    {
                        // Summing starts at index 2, so the leading 0xFD 0xFA pair never
                        // contributes to the checksum.
                        int offset = 2;
                        byte cCDataLen, hi, lo, cDataLenHi, cDataLenLow;
                        long nSum = 0;
                        // The byte at index 3 is the position of the checksum, not a payload size.
                        // The sum covers data[2] up to data[cCDataLen - 1], and the checksum sits
                        // at cCDataLen and cCDataLen + 1. For FD FA 05 08 01 10 20 30 00 6E, the
                        // bytes 05 08 01 10 20 30 sum to 0x6E, which is stored as 00 6E at indexes
                        // 8 and 9.
                        cCDataLen = data[offset + 1];
                        // Ensures the low checksum byte at cCDataLen + 1 lies inside the received
                        // count; with cCDataLen = 8 the frame needs at least 10 bytes.
                        if (cCDataLen + 1 >= nBytesCount)
                            return 0xf5;
                        hi = data[cCDataLen];
                        lo = data[cCDataLen + 1];
                        for (int i = offset; i < cCDataLen; i++)
                        {
                            nSum += data[i];
                        }
                        // The running sum is reduced modulo 65536 and split big-endian: a sum of
                        // 0x1234A becomes 0x234A, giving high byte 0x23 and low byte 0x4A.
                        cDataLenHi = (byte)((nSum % (64 * 1024)) / 256);
                        cDataLenLow = (byte)((nSum % (64 * 1024)) % 256);

                        // A mismatch returns 0xFE rather than 0xF5, so a caller can tell a damaged
                        // frame from one with the wrong shape.
                        if (hi != cDataLenHi || lo != cDataLenLow)
                            return 0xfe;

                        // The success code is the type byte with 0x40 set: type 0x01 returns 0x41
                        // and type 0x12 returns 0x52.
                        return (byte)(0x40 ^ data[4]);
                    }
           
                case 0xfc:
                    // For 0xFC frames the content check is handed to MemoryCompare433MRespond, and
                    // no checksum is computed on this path.
                    if (MemoryCompare433MRespond(data, nBytesCount))
                    {

                        // Returns the status byte unchanged, which can only be 0x00 to 0x04 or
                        // 0xFF once the match has passed.
                        return data[2];
                    }

                    return 0xf5;
                // Any other command byte after 0xFD is reported the same way as a bad header.
                default:
                    return 0xf5;

            }
        }

        /// <summary>
        /// Validates a frame with a two-byte length field and returns 0xF5, 0xFE or the raw type
        /// byte at index 6; unlike CheckData, the success value is not XORed with 0x40. The ref
        /// outputs are written after the header, command and type checks pass. A frame rejected at
        /// the length check therefore still reports the endpoint, serial and length it carried,
        /// while earlier rejects leave the outputs untouched.
        /// </summary>
        public static int CheckWIFIData(byte[] data, int nBytesCount, ref int nLength, ref int nPackSerial, ref int endPosid)
        {
            // Nine bytes is the smallest frame that holds the header up to the type byte at index
            // 6 plus two checksum bytes.
            if (nBytesCount < 9)
                return 0xf5;

            //正常工作情况
            if (0xfd != data[0])
                return 0xf5;

            byte nCmd = data[1];
            if (0xfa != nCmd)
                return 0xf5;
            if (1 != data[6] && 2 != data[6] && 3 != data[6] && 4 != data[6] && 0x11 != data[6] && 0x12 != data[6] && 0x13 != data[6] && 0x14 != data[6] && 0x02 != data[6])
                return 0xf5;
            {
                int offset = 2;
                byte hi, lo, cDataLenHi, cDataLenLow;
                long nSum = 0;
                // Index 2 is copied out as the endpoint id and index 3 as the packet serial, even
                // if the checksum later fails.
                endPosid = data[2];
                nPackSerial = data[3];
                // The length is big-endian over indexes 4 and 5 and counts the whole frame from
                // data[0]. So 0x00 0x0C means a 12-byte frame whose checksum sits at indexes 10
                // and 11 and covers indexes 2 through 9.
                nLength = data[offset + 2]*256+data[offset + 3];
                // A length under 2 would make the checksum indexes negative, and one above
                // nBytesCount would read past the received bytes; both return 0xF5.
                if (nLength < 2 || nLength > nBytesCount)
                    return 0xf5;
                hi = data[nLength-2];
                lo = data[nLength - 1];
                for (int i = offset; i < nLength-2; i++)
                {
                    nSum += data[i];
                }
                // Uses the same modulo-65536 big-endian split as CheckData, so a sum of 300 must
                // appear as 0x01 0x2C.
                cDataLenHi = (byte)((nSum % (64 * 1024)) / 256);
                cDataLenLow = (byte)((nSum % (64 * 1024)) % 256);

                if (hi != cDataLenHi || lo != cDataLenLow)
                    return 0xfe;

                // Returns the type itself, for example 0x11, rather than an encoded status.
                return (byte)(data[6]);
            }

        }

        //检测433M相应返回
        public static bool MemoryCompare433MRespond(byte[] b2, int length)
        {
            // Matches a reply of the form FD FC xx and accepts xx only when it is 0xFF or 0x00 to
            // 0x04; GetOpenCode and GetCloseCode build the 0xFF and 0x00 forms of this same frame.
            // The length is checked before any indexing, so a short buffer returns false.
            if (length < 3)
                return false;
            return 0xfd == b2[0] && 0xfc == b2[1] && (0xff == b2[2] || 0x00 == b2[2] || 0x01 == b2[2] || 0x02 == b2[2] || 0x03 == b2[2] || 0x04 == b2[2]);
            //0x00：不支持
            //0x01：55度
            //0x02：40度
            //0x03：80
            //0x04：0度
        }

        //构建433M原始指令文件
        public static void GetOpenCode(byte[] SendData)
        {
            // Writes the three-byte FD FC FF command at the start of SendData and leaves any later
            // bytes unchanged; the buffer must hold at least three bytes.
            SendData[0] = 0xfd;
            SendData[1] = 0xfc;
            SendData[2] = 0xff;
        }

        /// <summary>
        /// Builds the same frame as GetOpenCode with 0x00 as the third byte instead of 0xFF.
        /// </summary>
        public static void GetCloseCode(byte[] SendData)
        {
            SendData[0] = 0xfd;
            SendData[1] = 0xfc;
            SendData[2] = 0x00;

        }

        //数据发送
        public static bool AnalyseData(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref double qty,
            ref double price, ref int nType, ref int nChannel, ref UInt32 nSerial, ref string cOPTime)
        {
            // Decodes an upload frame and returns false when the length byte disagrees with the
            // three text lengths, or when reading throws. isUSBUPLoad moves the early fields:
            // without it the channel is data[2], the length byte data[3] and the type data[5];
            // with it they are data[3], data[1] and data[4]. After the type and three length bytes
            // come a two-byte serial, six time bytes, a four-byte price, a four-byte quantity, and
            // then barcode, selfID and lotno text.
            try
            {
                // nOffset is reassigned three times, each time just before the field it positions,
                // so moving these blocks around changes which bytes are read.
                int nOffset = 1;

                if (isUSBUPLoad)
                {
                    nOffset = 1;

                }
                else
                {
                    nOffset = 0;
                }

                // The channel is echoed into SendData[2] and returned as nChannel.
                int nPosID = data[2 + nOffset];

                if (isUSBUPLoad)
                {
                    // An offset of -2 moves the length read from data[3] to data[1] in USB mode.
                    nOffset = -2;
                }
                else
                {
                    nOffset = 0;
                }

                byte nDataLen = data[3 + nOffset];

                int nBarcodelen = 0;
                int nLotnolen = 0;
                int nSelfIDlen = 0;

                /*0x01:扫条码
0x02:小票（新小票）
（数据结构：名称～\tm~which起始列数~which数量~价格～数量～保存标志～打印小票标志）
0x03:外盒信息:（数据结构：编码～\tm~停靠站定义～启动标志~结束标志）
0x011:24孔 新小票 
0x012：24孔 外盒标签
0x013：24孔 新小票 
0x014：24孔 外盒标签
0x002：多规格盒子*/

                if (isUSBUPLoad)
                {
                    // An offset of -1 starts the type and length bytes at data[4] in USB mode
                    // instead of data[5].
                    nOffset = -1;
                }
                else
                {
                    nOffset = 0;
                }
                // nSerial is cleared first, so a frame rejected by the length check reports serial
                // 0 rather than the caller's old value.
                nSerial = 0;
                //0x0f:2个字节：带-SpeechFlag(每个BIT标志任务完成情况, 每bit 代表一个任务(如上面的播报/发送..等, 0:none, 1:compelete)
                int nIndex = 5 + nOffset;
                // The compound shifts truncate to eight bits, so shifting left then right by four
                // keeps only the low nibble: 0x93 becomes 0x30 and then 0x03.
                byte Type = data[nIndex];
                Type <<= 4;
                Type >>= 4;
                ++nIndex;


                // The barcode length keeps the low six bits (0 to 63), so 0xC5 yields 0x05; the
                // two lengths that follow keep only the low five bits (0 to 31).
                nBarcodelen = (byte)((byte)(data[nIndex] << 2) >> 2);
                ++nIndex;
                nSelfIDlen = ((byte)(data[nIndex] << 3) >> 3);
                ++nIndex;
                nLotnolen = (byte)((byte)(data[nIndex] << 3) >> 3);
                ++nIndex;

                // The header FD FA channel 01 is written before the length check, so SendData is
                // already filled when the method returns false for a mismatch.
                SendData[0] = 0xfd;
                SendData[1] = 0xFA;
                SendData[2] = (byte)nPosID;
                SendData[3] = 0x01;

                // Because && binds tighter than ||, this accepts a non-USB frame whose length byte
                // is 25 plus the three text lengths, or a USB frame whose length byte is 22 plus
                // them. With lengths 10, 0 and 6, a non-USB frame needs 41 and a USB frame 38. In
                // the non-USB case 41 is also the index just past the last text byte, since the
                // text starts at index 25.
                if (!(nDataLen == (25 + nBarcodelen +nLotnolen +  nSelfIDlen) && !isUSBUPLoad|| nDataLen ==(22+ nBarcodelen + nLotnolen +nSelfIDlen) && isUSBUPLoad))
                    return false;

                // The serial is big-endian over two bytes, so 0x01 0x2C gives 300; the unsigned
                // literal keeps the arithmetic in UInt32.
                nSerial = data[nIndex] * 256u + data[nIndex + 1];
                nIndex = nIndex + 2;

                // Each time byte is printed as two hex digits, so a byte of 0x25 becomes the text
                // 25. The bytes are expected to hold packed decimal digits: a byte such as 0x3A
                // comes out as 3A with no check. The year always gets the fixed prefix 20.
                string cTime = "20" + data[nIndex].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" +
                               data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2") + ":" + data[nIndex + 4].ToString("X2") + ":" +
                               data[nIndex + 5].ToString("X2"); ;
                nIndex = nIndex + 6;

                // Price and quantity are big-endian four-byte integers with two implied decimals,
                // so 00 00 04 D2 is 1234 and becomes 12.34.
                double nTotalPrice = data[nIndex] * 256 * 256 * 256 + data[nIndex + 1] * 256 * 256 + data[nIndex + 2] * 256 + data[nIndex + 3];
                nTotalPrice = nTotalPrice / 100;
                nIndex = nIndex + 4;

                double nTotalCount1 = data[nIndex] * 256 * 256 * 256 + data[nIndex + 1] * 256 * 256 + data[nIndex + 2] * 256 + data[nIndex + 3];
                nTotalCount1 = nTotalCount1 / 100;
                nIndex = nIndex + 4;

                // Text here is read as UTF-8, while AnalyseData2 uses the system default code page
                // or GB2312.
                Encoding em = System.Text.Encoding.UTF8;

                // Each text field is read only when its length is non-zero, then trimmed, and the
                // index advances by its byte count; the three fields must therefore appear in the
                // same order as their length bytes.
                if (nBarcodelen > 0)
                {
                    barcode = em.GetString(data, nIndex, nBarcodelen);
                    barcode = barcode.Trim();
                    nIndex = nIndex + nBarcodelen;
                }
                else
                {
                    barcode = string.Empty;
                }
                if (nSelfIDlen > 0)
                {
                    selfID = em.GetString(data, nIndex, nSelfIDlen);
                    selfID = selfID.Trim();
                    nIndex = nIndex + nSelfIDlen;
                }
                else
                {
                    selfID = string.Empty;
                }
                if (nLotnolen > 0)
                {
                    lotno = em.GetString(data, nIndex, nLotnolen);
                    lotno = lotno.Trim();
                    nIndex = nIndex + nLotnolen;
                }
                else
                {
                    lotno = string.Empty;
                }

                // The type, quantity, price, channel and time outputs are assigned only after
                // every field has been read, so a throw leaves them unchanged, although the serial
                // and any text read so far have already been set.
                nType = Type;
                qty = nTotalCount1;
                price = nTotalPrice;
                nChannel = nPosID;
                cOPTime = cTime;
            }
            catch (Exception ex)
            {
                // An index past the end of data lands here; the error is logged and the caller
                // gets false instead of an exception.
                ClsFormInfo.LogError(ex);
                return false;

            }
            return true;
        }

        //数据发送2  增加生产日期、失效日期字段
        public static bool AnalyseData2(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData, ref string barcode, ref string lotno,
            ref string productDate, ref string expireDate, ref string selfID, ref string BillNo, ref double qty,
            ref double price, ref int nType, ref int nChannel, ref UInt32 nSerial, ref string cOPTime, ref string cmachine, ref int nStartFlag, ref int nEndFlag, ref string remark2)
        {
            // Reads the same kind of upload frame as AnalyseData and also returns bill number,
            // machine text, start and end flags, production and expiry dates and a remark; it does
            // not compare the length byte with the field lengths. Without the USB shift, the
            // length bytes start at data[6], the flag byte is data[11] and the text starts at
            // data[28]. With the shift, each of these is one byte earlier.
            try
            {
                int nOffset = 1;

                if (isUSBUPLoad)
                {
                    nOffset = 1;

                }
                else
                {
                    nOffset = 0;
                }

                // The channel and length-byte positions depend on isUSBUPLoad exactly as in
                // AnalyseData.
                int nPosID = data[2 + nOffset];

                if (isUSBUPLoad)
                {
                    nOffset = -2;
                }
                else
                {
                    nOffset = 0;
                }

                byte nDataLen = data[3 + nOffset];

                int nBarcodelen = 0;
                int nLotnolen = 0;
                int nSelfIDlen = 0;
                int nBilllen = 0;
                int nMachinelen = 0;

                /*0x01:扫条码
0x02:小票（新小票）
（数据结构：名称～\tm~which起始列数~which数量~价格～数量～保存标志～打印小票标志）
0x03:外盒信息:（数据结构：编码～\tm~停靠站定义～启动标志~结束标志）
0x011:24孔 新小票 
0x012：24孔 外盒标签
0x013：24孔 新小票 
0x014：24孔 外盒标签
0x002：多规格盒子*/

                if (isUSBUPLoad)
                {
                    nOffset = -1;
                }
                else
                {
                    nOffset = 0;
                }
                nSerial = 0;
                //0x0f:2个字节：带-SpeechFlag(每个BIT标志任务完成情况, 每bit 代表一个任务(如上面的播报/发送..等, 0:none, 1:compelete)
                int nIndex = 5 + nOffset;
                byte Type = data[nIndex];
                Type <<= 4;
                Type >>= 4;
                ++nIndex;


                // Here the barcode length uses the whole byte rather than six bits. For a fixed
                // set of configured system numbers, a high byte is added from five bytes further
                // on, which is the same byte later split into nStartFlag and nEndFlag. For
                // example, a low byte of 0x10 with 0x01 in that position gives 16 + 256 = 272.
                byte nLen= data[nIndex]; 
                nBarcodelen = nLen;
                if (ClsGlobal.defaultSystemNo.Equals("9800") || ClsGlobal.defaultSystemNo.Equals("9900") || ClsGlobal.defaultSystemNo.Equals("9000") || ClsGlobal.defaultSystemNo.Equals("8000") || ClsGlobal.defaultSystemNo.Equals("9800STOCK"))
                {
                    nBarcodelen = nLen + data[nIndex+5] * 256;
                }
                ++nIndex; 
                nLen =data[nIndex];
                // The selfID, lot and bill lengths keep the low six bits (0 to 63), using the
                // shift pair from AnalyseData but by two instead of four.
                nLen <<= 2;
                nLen >>=2 ;
                nSelfIDlen = nLen;
                ++nIndex;
                nLen = data[nIndex];
                nLen <<= 2;
                nLen >>= 2;
                nLotnolen = nLen;
                ++nIndex;
                nLen = data[nIndex];
                nLen <<= 2;
                nLen >>= 2;
                nBilllen = nLen;
                ++nIndex;
                // The machine-name length uses the full byte, so it can reach 255.
                byte nLen2 = data[nIndex];
                nMachinelen = nLen2;
                ++nIndex;

                // nStartFlag keeps the high nibble in place and nEndFlag keeps the low nibble, so
                // a flag byte of 0x35 gives 0x30 and 0x05; the start flag is not shifted down to
                // 0x03.
                nLen = data[nIndex];
                nLen >>= 4;
                nLen <<= 4;
                nStartFlag = nLen;

                nLen = data[nIndex];
                nLen <<= 4;
                nLen >>= 4;
                nEndFlag = nLen;
                ++nIndex;


                // The header is built the same way as in AnalyseData, before any price or text is
                // read.
                SendData[0] = 0xfd;
                SendData[1] = 0xFA;
                SendData[2] = (byte)nPosID;
                SendData[3] = 0x01;

                // The serial, time, price and quantity follow the flag byte with the same
                // encodings as in AnalyseData; only the decimal scaling differs.
                nSerial = data[nIndex] * 256u + data[nIndex + 1];
                nIndex = nIndex + 2;

                string cTime = "20" + data[nIndex].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" +
                               data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2") + ":" + data[nIndex + 4].ToString("X2") + ":" +
                               data[nIndex + 5].ToString("X2"); ;
                nIndex = nIndex + 6;

                double nTotalPrice = data[nIndex] * 256 * 256 * 256 + data[nIndex + 1] * 256 * 256 + data[nIndex + 2] * 256 + data[nIndex + 3];
                // ClsGlobal.defaultNumberUpPrice sets the number of implied decimals, with zero or
                // less meaning two; with 3, a raw value of 12345 becomes 12.345.
                if (ClsGlobal.defaultNumberUpPrice <= 0)
                    nTotalPrice = nTotalPrice / 100;
                else
                    nTotalPrice = nTotalPrice / Math.Pow(10, ClsGlobal.defaultNumberUpPrice);
                nIndex = nIndex + 4;

                double nTotalCount2 = data[nIndex] * 256 * 256 * 256 + data[nIndex + 1] * 256 * 256 + data[nIndex + 2] * 256 + data[nIndex + 3];
                // Quantity uses its own decimal setting, ClsGlobal.defaultNumberUpQty, in the same
                // way, so price and quantity can carry different precisions.
                if (ClsGlobal.defaultNumberUpQty <= 0)
                    nTotalCount2 = nTotalCount2 / 100;
                else
                    nTotalCount2 = nTotalCount2 / Math.Pow(10, ClsGlobal.defaultNumberUpQty);
                nIndex = nIndex + 4;

                // Text uses the system default code page, switched to GB2312 when
                // ClsGlobal.defaultCustomer equals one fixed customer name. The lengths are byte
                // counts, so the code page changes only the decoded characters, not where each
                // field starts.
                Encoding em = System.Text.Encoding.Default;
                if (ClsGlobal.defaultCustomer.Equals("SELVIVIO"))
                {
                    em = System.Text.Encoding.GetEncoding("GB2312");
                }
                if (nBarcodelen > 0)
                {
                    barcode = em.GetString(data, nIndex, nBarcodelen);
                    barcode = barcode.Trim();
                    nIndex = nIndex + nBarcodelen;
                }
                else
                {
                    barcode = string.Empty;
                }
                if (nSelfIDlen > 0)
                {
                    selfID = em.GetString(data, nIndex, nSelfIDlen);
                    selfID = selfID.Trim();
                    nIndex = nIndex + nSelfIDlen;
                }
                else
                {
                    selfID = string.Empty;
                }

                // Both dates are cleared first, so parts missing from the lot text come back
                // empty; remark2 has no such reset and keeps its incoming value unless a fourth
                // part exists.
                productDate = string.Empty;
                expireDate = string.Empty;
                if (nLotnolen > 0)
                {  
                    lotno = em.GetString(data, nIndex, nLotnolen);
                    // The lot field is tab-separated into lot number, production date, expiry date
                    // and remark, and any parts after the fourth are ignored. Unlike the other
                    // text fields, these parts are not trimmed, and only the remark has NUL
                    // characters removed.
                    string[] aldata = lotno.Split('\t');
                    lotno = string.Empty;
                    if(aldata.Length > 0 )
                    {
                        lotno = aldata[0];
                    }
                    if(aldata.Length > 1)
                    {
                        productDate = aldata[1];
                    }
                    if(aldata.Length > 2)
                    {
                        expireDate = aldata[2];
                    }
                    if(aldata.Length > 3)
                    {
                        remark2 = aldata[3];
                        remark2 = remark2.Replace("\0", "");
                    }
                  
                    nIndex = nIndex + nLotnolen;
                }
                else
                {
                    lotno = string.Empty;
                }

                // The bill number and machine text follow the lot field, in the same order as
                // their length bytes were read.
                if (nBilllen > 0)
                {
                    BillNo = em.GetString(data, nIndex, nBilllen);
                    BillNo = BillNo.Trim();
                    nIndex = nIndex + nBilllen;
                }
                else
                {
                    BillNo = string.Empty;
                }
                if (nMachinelen > 0)
                {
                    cmachine = em.GetString(data, nIndex, nMachinelen);
                    cmachine = cmachine.Trim();
                    nIndex = nIndex + nMachinelen;
                }
                else
                {
                    cmachine = string.Empty;
                }

                // As in AnalyseData, the numeric outputs are assigned last, so a throw while
                // reading text leaves them unchanged.
                nType = Type;
                qty = nTotalCount2;
                price = nTotalPrice;
                nChannel = nPosID;
                cOPTime = cTime;
            }
            catch (Exception ex)
            {
                // Any index or decoding error is logged and reported as false, so callers never
                // see the exception.
                ClsFormInfo.LogError(ex);
                return false;

            }
            return true;
        }

        //数据发送 商品信息
        /*
         先发送25字节的商品信息然后后接NameLength的商品名称，再接SpecsLength的规格, 再发送UnitNameLength长度的支持 76+
地址：异或值～ 长度～物料号码长度~名称长度～规格长度～单位名称长度～售价～入库价～库存～商品名称～规格～单位名称
（dataP的偏移位置：0～1～2～3～4～5～6～7～8～9～10～11～12～13～14～15～16～17）
98 ~ 0x06 ~ 0x0f ~ 0x08 ~ 1d ~ 73 ~ 02 ~ 0f 06 A1 20 0f 06 A1 20 0f 06 A1 20 0f 06 A1 20 31 32 33 31 32 33 32 31 32 33 32 31 32 31 31 31 73 69 64 69 73 74
        */
        public static int ReturnGoodsInfo(byte[] data, int start, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice)
        {
            // Writes a goods record at start: a text-length byte, a unit-length byte, then
            // in-price, out-price and stock as four-byte big-endian hundredths. These are followed
            // by the name, the bytes 0x20 and 0x07, the spec, a 0, and the unit with its own 0. It
            // returns the index just past the last byte written. No bounds are checked, so the
            // buffer needs 14 bytes plus the text.
            int nIndex = start;
            int nLength_offset,nUnitNameLength_offset;
            byte[] temp;
            int nLenght = 0;
            // The name is cut to 36 bytes unless ClsGlobal.defaultGoodsNameLen gives a positive
            // override; the cut counts encoded bytes, not characters.
            int nTitleLen = 36;

            if( ClsGlobal.defaultGoodsNameLen > 0)
            {
                nTitleLen = ClsGlobal.defaultGoodsNameLen;
            }
            // This character count serves as a placeholder and as the switch for the text branch;
            // when text is written, the byte is replaced with the encoded length.
            nLenght = strgoodname.Length + strspec.Length;

            data[nIndex] =(byte) nLenght;
            nLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strunit.Length;
            nUnitNameLength_offset = nIndex;
            nIndex++;

            // Values are multiplied by 100 and rounded by Convert.ToInt32, and BitConverter's
            // bytes are stored in reverse to give big-endian order on a little-endian machine;
            // 12.5 becomes 1250, written 00 00 04 E2.
            temp = BitConverter.GetBytes(Convert.ToInt32(inprice * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(outprice*100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(stockqty*100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            // When name and spec are both empty, no text, separators or terminator are written and
            // the length byte stays 0.
            if (nLenght > 0)
            {
                
                temp = Encoding.Default.GetBytes(strgoodname);
                if (temp.Length > nTitleLen)
                {
                    for (int i = 0; i < nTitleLen; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }

                    nLenght = nTitleLen;
                    nIndex += nTitleLen;
                }
                else
                {
                    for (int i = 0; i < temp.Length; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }

                    nLenght = temp.Length;
                    nIndex += temp.Length;
                }
                // The name and spec are joined by 0x20 followed by 0x07, and both separator bytes
                // count toward the length.
                data[nIndex] = 0x20;
                nIndex++;
                nLenght++;
                data[nIndex] = 0x07;
                nIndex++;
                nLenght++;
                temp = Encoding.Default.GetBytes(strspec);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];

                }

                // The stored length is name bytes plus two separators plus spec bytes plus one for
                // the 0 terminator; a four-byte name and a three-byte spec give 4 + 2 + 3 + 1 =
                // 10.
                nLenght += temp.Length;
                nIndex += temp.Length;
                //空格
                data[nLength_offset] = (byte)(nLenght + 1);
                data[nIndex] = 0;
                nIndex++;
            }
            // The unit-length byte starts as the character count and becomes encoded bytes plus
            // one for the terminator; an empty unit writes nothing and leaves 0.
            if (strunit.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strunit);
                data[nUnitNameLength_offset] = (byte)(temp.Length+1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            return nIndex;
        }

        //增加批次管理 修改货品长度
        public static int ReturnGoodsInfo4Lot(byte[] data, int start, string strbm,string strbarcode, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice, double outprice2, string strprodarea, string strRemark, int lotcount, int lotmanage)
        {
            // Writes a goods record with four length bytes (code, barcode, name, spec-and-unit), a
            // lot-count byte, and four big-endian hundredths values: in-price, out-price, second
            // out-price and stock. Then come barcode, code, name and the spec-unit pair, each
            // ending in 0. The text order differs from the header order, since barcode is written
            // before code. It returns the index just past the last byte.
            int nIndex = start;
            int nCodeLength_offset,nBarcodeLength_offset,  nLength_offset, nSpecLength_offset;
            byte[] temp;
            int nTitleLen = 36;
            if (ClsGlobal.defaultGoodsNameLen > 0)
            {
                nTitleLen = ClsGlobal.defaultGoodsNameLen;
            }

            
            // lotmanage is added into the code-length byte. With lotmanage 0x40 and a three-byte
            // code, the final byte is 0x40 + 3 + 1 = 0x44; with an empty code, the byte holds
            // lotmanage alone.
            data[nIndex] = (byte)(lotmanage+strbm.Length);
            nCodeLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strbarcode.Length;
            nBarcodeLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)(strgoodname.Length );
            nLength_offset = nIndex;
            nIndex++;
            // The spec-unit placeholder already counts one separator, so if spec and unit are both
            // empty it stays at 1 even though no text is written.
            int nSpeclen = (strspec.Length + 1 + strunit.Length);
            data[nIndex] = (byte)(nSpeclen);
            nSpecLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)lotcount;
            nIndex++;

            temp = BitConverter.GetBytes(Convert.ToInt32(inprice * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(outprice * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(outprice2 * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(stockqty * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            if (strbarcode.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strbarcode);
                // Each non-empty text field replaces its placeholder with encoded bytes plus one
                // for its trailing 0, so a five-byte barcode is recorded as 6.
                data[nBarcodeLength_offset] = (byte)(temp.Length+1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            if (strbm.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strbm);
                data[nCodeLength_offset] = (byte)(lotmanage + temp.Length+1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }
            
            if (strgoodname.Length > 0)
            {

                temp = Encoding.Default.GetBytes(strgoodname);
                // A name longer than the limit is cut to nTitleLen bytes and recorded as nTitleLen
                // + 1.
                if (temp.Length > nTitleLen)
                {
                    for (int i = 0; i < nTitleLen; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }

                    data[nLength_offset] = (byte)(nTitleLen+1);
                    nIndex += nTitleLen;
                }
                else
                {
                    for (int i = 0; i < temp.Length; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }
                    data[nLength_offset] = (byte)(temp.Length+1);
                    nIndex += temp.Length;
                }
                
                data[nIndex] = 0;
                nIndex ++;
            }
          
            // Spec and unit share one field: spec bytes, a 0x09 tab, unit bytes and a 0. A
            // four-byte spec with a three-byte unit gives 4 + 1 + 3 + 1 = 9, and the tab is
            // written even when one side is empty.
            if (strspec.Length > 0 || strunit.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strspec);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];

                }

                nIndex += temp.Length;
                nSpeclen = temp.Length;
                //空格
                data[nIndex] = 0x09;
                nIndex++;
                nSpeclen++;
                temp = Encoding.Default.GetBytes(strunit);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nSpeclen += temp.Length;
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
                nSpeclen++;
                data[nSpecLength_offset] = (byte)nSpeclen;
            }


           

            return nIndex;
        }

        //数据发送2  增加批次
        public static int ReturnGoodsInfo2(byte[] data, int start, string strbm,string strbarcode, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice, int lotcount)
        {
            // Writes a goods record with four length bytes, a lot count, three four-byte
            // hundredths values (in-price, out-price, stock), then code, barcode, name and
            // spec-unit text, each ending in 0. Here code is written before barcode, matching the
            // header order, and the fixed part is 17 bytes. It returns the index just past the
            // last byte.
            int nIndex = start;
            int nCodeLength_offset, nBarcodeLength_offset, nLength_offset,nSpecLength_offset;
            
            byte[] temp;
            int nLenght = 0;
            int nTitleLen = 36;
            if (ClsGlobal.defaultGoodsNameLen > 0)
            {
                nTitleLen = ClsGlobal.defaultGoodsNameLen;
            }
            data[nIndex] = (byte)strbm.Length;
            nCodeLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strbarcode.Length;
            nBarcodeLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strgoodname.Length;
            nLength_offset = nIndex;
            nIndex++;

            // The spec-unit branch runs only when spec or unit has characters; if both are empty,
            // the header byte stays 0 and nothing is written.
            nLenght = strspec.Length + strunit.Length;

            data[nIndex] = (byte)nLenght;
            nSpecLength_offset= nIndex;
            nIndex++;

            data[nIndex] = (byte)lotcount;
            nIndex++;

            temp = BitConverter.GetBytes(Convert.ToInt32(inprice * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(outprice * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(stockqty * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;


            if (strbm.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strbm);
                data[nCodeLength_offset] = (byte)(temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            if (strbarcode.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strbarcode);
                data[nBarcodeLength_offset] = (byte)(temp.Length+1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            if (strgoodname.Length > 0)
            {

                temp = Encoding.Default.GetBytes(strgoodname);
                if (temp.Length > nTitleLen)
                {
                    for (int i = 0; i < nTitleLen; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }
                    data[nLength_offset] = (byte)(nTitleLen+1);
                    nIndex += nTitleLen;
                }
                else
                {
                    for (int i = 0; i < temp.Length; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }
                    data[nLength_offset] = (byte)(temp.Length+1);
                    nIndex += temp.Length;
                }

                data[nIndex] = 0;
                nIndex++;
            }

            if (nLenght > 0)
            {
                temp = Encoding.Default.GetBytes(strspec);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];

                }
                // nLenght restarts from the encoded spec length, so the final byte counts spec
                // bytes, the tab, unit bytes and the terminator.
                nLenght = temp.Length;
                nIndex += temp.Length;
               
                //空格
                data[nIndex] = 0x09;
                nIndex++;
                nLenght++;

                temp = Encoding.Default.GetBytes(strunit);
                // This value is overwritten a few steps later by the combined length, so only that
                // final value reaches the buffer.
                data[nSpecLength_offset] = (byte)(temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }

                nLenght += temp.Length;
                nIndex += temp.Length;

                data[nSpecLength_offset] = (byte)(nLenght + 1);
                data[nIndex] = 0;
                nIndex++;

               
            }

            return nIndex;
        }

        //数据发送3  增加批次重量
        public static int ReturnGoodsInfo3(byte[] data, int start, string strbm, string strbarcode, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice, double outprice2, int lotcount, int lotmanage)
        {
            // Writes the same record as ReturnGoodsInfo2, with lotmanage added into the
            // code-length byte and a second out-price after the first, giving 21 fixed bytes
            // before the text. Here barcode is written before code. It returns the index just past
            // the last byte.
            int nIndex = start;
            int nCodeLength_offset, nBarcodeLength_offset,  nLength_offset, nSpecLength_offset;

            byte[] temp;
            int nLenght = 0;
            int nTitleLen = 36;
            if (ClsGlobal.defaultGoodsNameLen > 0)
            {
                nTitleLen = ClsGlobal.defaultGoodsNameLen;
            }
            // With an empty code, no code text is written and this byte keeps lotmanage plus zero.
            data[nIndex] = (byte)(lotmanage+strbm.Length);
            nCodeLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strbarcode.Length;
            nBarcodeLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strgoodname.Length;
            nLength_offset = nIndex;
            nIndex++;

            nLenght = strspec.Length + strunit.Length;

            data[nIndex] = (byte)nLenght;
            nSpecLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)lotcount;
            nIndex++;

            temp = BitConverter.GetBytes(Convert.ToInt32(inprice * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(outprice * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(outprice2 * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(stockqty * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;


            if (strbarcode.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strbarcode);
                data[nBarcodeLength_offset] = (byte)(temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            if (strbm.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strbm);
                data[nCodeLength_offset] = (byte)(lotmanage + temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            if (strgoodname.Length > 0)
            {

                temp = Encoding.Default.GetBytes(strgoodname);
                if (temp.Length > nTitleLen)
                {
                    for (int i = 0; i < nTitleLen; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }
                    data[nLength_offset] = (byte)(nTitleLen+1);
                    nIndex += nTitleLen;
                }
                else
                {
                    for (int i = 0; i < temp.Length; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }
                    data[nLength_offset] = (byte)(temp.Length+1);
                    nIndex += temp.Length;
                }

                data[nIndex] = 0;
                nIndex++;
            }

            if (nLenght > 0)
            {
                temp = Encoding.Default.GetBytes(strspec);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];

                }
                nIndex += temp.Length;
                // As in ReturnGoodsInfo2, the unit-length write just below is replaced by the
                // combined spec, tab, unit and terminator length.
                nLenght = temp.Length;
                //空格
                data[nIndex] = 0x09;
                nIndex++;
                nLenght++;

                temp = Encoding.Default.GetBytes(strunit);
                data[nSpecLength_offset] = (byte)(temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }

                nLenght += temp.Length;
                nIndex += temp.Length;

                data[nSpecLength_offset] = (byte)(nLenght + 1);
                data[nIndex] = 0;
                nIndex++;


            }

            return nIndex;
        }

        //数据发送4 修改货品长度  增加各种管理字段
        public static int ReturnGoodsInfo4(byte[] data, int start, string strbm, string strbarcode, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice, double outprice2, string strprodarea, string strRemark, int lotcount, int lotmanage)
        {
            // Writes the widest goods record: seven length bytes (code, barcode, name, spec, unit,
            // production area, remark), the lot count, and four big-endian hundredths values. Then
            // barcode, code, name, spec, unit, area and remark follow as separate 0-terminated
            // fields. Each length byte ends as encoded bytes plus one, or 0 for an empty field;
            // the code byte also carries lotmanage. The fixed part is 24 bytes, and the return
            // value is the index just past the last byte.
            int nIndex = start;
            int nCodeLength_offset, nBarcodeLength_offset, nLength_offset, nSpecLength_offset, nUnitNameLength_offset, nProdareaLength_offset, nRemarkLength_offset;
            byte[] temp;
            int nTitleLen = 36;
            if (ClsGlobal.defaultGoodsNameLen > 0)
            {
                nTitleLen = ClsGlobal.defaultGoodsNameLen;
            }

            // The code byte starts as lotmanage plus the character count and becomes lotmanage
            // plus encoded bytes plus one once the code text is written.
            data[nIndex] = (byte)(lotmanage + strbm.Length);
            nCodeLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strbarcode.Length;
            nBarcodeLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strgoodname.Length;
            nLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strspec.Length;
            nSpecLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strunit.Length;
            nUnitNameLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strprodarea.Length;
            nProdareaLength_offset = nIndex;
            nIndex++;

            data[nIndex] = (byte)strRemark.Length;
            nRemarkLength_offset = nIndex;
            nIndex++;

            // This byte holds the lot count. The prices start after it.
            data[nIndex] = (byte)lotcount;
            nIndex++;

            // In-price, out-price, second out-price and stock follow in that order, each
            // multiplied by 100, rounded and stored big-endian.
            temp = BitConverter.GetBytes(Convert.ToInt32(inprice * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(outprice * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(outprice2 * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = BitConverter.GetBytes(Convert.ToInt32(stockqty * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            if (strbarcode.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strbarcode);
                data[nBarcodeLength_offset] = (byte)(temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            if (strbm.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strbm);
                data[nCodeLength_offset] = (byte)(lotmanage + temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            if (strgoodname.Length > 0)
            {

                temp = Encoding.Default.GetBytes(strgoodname);
                // Only the name is length-limited; spec, unit, area and remark are written in
                // full, and their lengths are cast to byte, so only fields up to 254 encoded bytes
                // are recorded exactly.
                if (temp.Length > nTitleLen)
                {
                    for (int i = 0; i < nTitleLen; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }

                    data[nLength_offset] = (byte)(nTitleLen + 1);
                    nIndex += nTitleLen;
                }
                else
                {
                    for (int i = 0; i < temp.Length; i++)
                    {
                        data[i + nIndex] = temp[i];
                    }

                    data[nLength_offset] = (byte)(temp.Length + 1);
                    nIndex += temp.Length;
                }

                data[nIndex] = 0;
                nIndex++;
            }

            if (strspec.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strspec);
                data[nSpecLength_offset] = (byte)(temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];

                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;

            }

            if (strunit.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strunit);
                data[nUnitNameLength_offset] = (byte)(temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            if (strprodarea.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strprodarea);
                data[nProdareaLength_offset] = (byte)(temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }

            if (strRemark.Length > 0)
            {
                temp = Encoding.Default.GetBytes(strRemark);
                data[nRemarkLength_offset] = (byte)(temp.Length + 1);
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }
                nIndex += temp.Length;
                data[nIndex] = 0;
                nIndex++;
            }
            return nIndex;
        }
        //数据发送2  增加生产日期、失效日期
        public static int ReturnLotInfo2(byte[] data, int start, string strLot, string strProductDate, string strExpireDate,double stockqty)
        {
            // Writes a lot record: one length byte, the stock as four big-endian hundredths, then
            // lot number, tab, production date, tab, expiry date, with no trailing 0. This is the
            // tab-separated shape that AnalyseData2 splits into lot, production date and expiry
            // date. It returns the index just past the last byte.
            int nIndex = start;
            int nLength_offset ;
           
            byte[] temp;
            int nLenght = 0;
           
            Encoding em = System.Text.Encoding.Default;
       
            // This character count is a placeholder and is replaced at the end by the encoded
            // total.
            data[nIndex] = (byte)strLot.Length;
            nLength_offset = nIndex;
            nIndex++;

            temp = BitConverter.GetBytes(Convert.ToInt32(stockqty * 100));
            data[nIndex] = temp[3];
            data[nIndex + 1] = temp[2];
            data[nIndex + 2] = temp[1];
            data[nIndex + 3] = temp[0];
            nIndex += 4;

            temp = em.GetBytes(strLot);
            for (int i = 0; i < temp.Length; i++)
            {
                data[i + nIndex] = temp[i];
            }
            nLenght = temp.Length;
            nIndex += temp.Length;
            // Both tabs are written even when a date is empty, so a lot "B1" with no dates yields
            // B1, tab, tab and a length of 4.
            data[nIndex] = 0x09;
            nIndex++;
            nLenght++;
            temp = em.GetBytes(strProductDate);
            if (temp.Length > 0)
            {
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }

                nLenght += temp.Length;
                nIndex += temp.Length;
            }
            data[nIndex] = 0x09;
            nIndex++;
            nLenght++;
            temp = em.GetBytes(strExpireDate);
            if (temp.Length > 0)
            {
                for (int i = 0; i < temp.Length; i++)
                {
                    data[i + nIndex] = temp[i];
                }

                nLenght += temp.Length;
                nIndex += temp.Length;
            }

            // Unlike the goods records, there is no terminator and no extra one, so the length is
            // lot bytes + 1 + production bytes + 1 + expiry bytes.
            data[nLength_offset] = (byte)(nLenght);
          

            return nIndex;
        }
        //数据发送
        /*
         主动采集查询
         */
        public static int AnalyseQueryData(byte[] data, int nBytesCount, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref int nType, ref int nDataType, ref int nChannel, ref UInt32 nSerial, ref string starttime, ref string endtime)
        {
            // Decodes a query frame whose channel is data[2], type data[5] and one-byte serial
            // data[6]; the fields after that depend on the type. It returns 4 on success, -2 for a
            // type it does not handle, and -1 when reading throws. SendData is filled before the
            // type is examined, so it is set even when -2 is returned.
            int nOffset = 0;
            
            try
            {
                nChannel = data[2 + nOffset];
           
                byte nDataLen = data[3 + nOffset];
                
                
                nSerial = 0;
                //0x0f:2个字节：带-SpeechFlag(每个BIT标志任务完成情况, 每bit 代表一个任务(如上面的播报/发送..等, 0:none, 1:compelete)
                int nBeginIndex = 6 + nOffset;
                int nIndex = 6 + nOffset;
                // The three text outputs are cleared first, so a type that carries no text returns
                // them empty. starttime and endtime have no reset and keep the caller's value
                // unless type 0x03 or 0x04 sets them.
                barcode = string.Empty;
                lotno = string.Empty;
                selfID = string.Empty;

                byte type = data[5 + nOffset];

                for (int i = 0; i < 3; i++)
                {
                    SendData[i] = data[i + nOffset];

                }
                // SendData[3] takes data[4] and skips data[3], so the header echoes request bytes
                // 0, 1, 2 and 4.
                SendData[3] = data[4 + nOffset];


                nIndex = nBeginIndex;
                // Only one serial byte is read here, unlike the two-byte serial in AnalyseData.
                nSerial = data[nIndex];
                nIndex++;
                byte Querytype;
                int nBarcodelen = 0;
                int nLotnolen = 0;
                int nSelfIDlen = 0;
                // Querytype stays 0 for types 0x01 and 0x18, which carry nothing after the serial.
                Querytype = 0;
                nBarcodelen = 0;
                nSelfIDlen = 0;
                nLotnolen = 0;
                Encoding em = System.Text.Encoding.UTF8;
                 
                /*不需解析的*/
                switch (type)
                {
                    // Type 0x10 carries a query type, three full-byte lengths, then barcode,
                    // selfID and lot text. Every handled case ends by jumping to the shared 0x01
                    // tail, which publishes nType and nDataType.
                    case 0x10:
                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;
                        nSelfIDlen = data[nIndex];
                        nIndex++;
                        nLotnolen = data[nIndex];
                        nIndex++;
                        if (nBarcodelen > 0)
                        {
                            barcode = em.GetString(data, nIndex, nBarcodelen);
                            barcode = barcode.Trim();
                            nIndex = nIndex + nBarcodelen;
                        }
                        if (nSelfIDlen > 0)
                        {
                            selfID = em.GetString(data, nIndex, nSelfIDlen);
                            selfID = selfID.Trim();
                            nIndex = nIndex + nSelfIDlen;
                        }
                        if (nLotnolen > 0)
                        {
                            lotno = em.GetString(data, nIndex, nLotnolen);
                            lotno = lotno.Trim();
                            nIndex = nIndex + nLotnolen;
                        }
                        goto case 0x01;

                    // Type 0x02 carries only a query type and a barcode, which is read without
                    // trimming; a zero length gives an empty string.
                    case 0x02:
                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;

                        barcode = em.GetString(data, nIndex, nBarcodelen);
                        nIndex = nIndex + nBarcodelen;
                        goto case 0x01;

                    // Type 0x03 starts with start and end times of six packed-digit bytes each,
                    // printed as in AnalyseData, followed by a query type and a barcode.
                    case 0x03:
                        starttime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                    + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");

                        nIndex = nIndex + 6;
                        endtime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                    + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");

                        nIndex = nIndex + 6;


                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;

                        barcode = em.GetString(data, nIndex, nBarcodelen);
                        nIndex = nIndex + nBarcodelen;

                        goto case 0x01;

                    // Type 0x04 combines the two time stamps with the three-field layout of type
                    // 0x10, so its text begins at index 6 + 1 + 12 + 4 = 23.
                    case 0x04:
                        starttime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                   + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");
                        nIndex = nIndex + 6;
                        endtime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                    + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");
                        nIndex = nIndex + 6;

                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;
                        nSelfIDlen = data[nIndex];
                        nIndex++;
                        nLotnolen = data[nIndex];
                        nIndex++;
                        if (nBarcodelen > 0)
                        {
                            barcode = em.GetString(data, nIndex, nBarcodelen);
                            barcode = barcode.Trim();
                            nIndex = nIndex + nBarcodelen;
                        }
                        if (nSelfIDlen > 0)
                        {
                            selfID = em.GetString(data, nIndex, nSelfIDlen);
                            selfID = selfID.Trim();
                            nIndex = nIndex + nSelfIDlen;
                        }
                        if (nLotnolen > 0)
                        {
                            lotno = em.GetString(data, nIndex, nLotnolen);
                            lotno = lotno.Trim();
                            nIndex = nIndex + nLotnolen;
                        }
                        goto case 0x01;

                    // Any other type returns -2 before nType and nDataType are touched.
                    default:
                        return -2;

                    case 0x01:
                    case 0x18:
                        nType = type;
                        nDataType = Querytype;

                        break;
                }

            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -1;

            }
            return 4;
        }

        //数据发送 增加子类型
        public static int AnalyseQueryData2(byte[] data, int nBytesCount, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref int nType, ref int nDataType, ref int nChannel, ref UInt32 nSerial, ref string starttime, ref string endtime)
        {
            // Uses the same frame layout, SendData copy and return codes as AnalyseQueryData, adds
            // types 0x11 and 0x12, and removes NUL characters from all three text outputs at the
            // end.
            int nOffset = 0;

            try
            {
                nChannel = data[2 + nOffset];

                byte nDataLen = data[3 + nOffset];


                nSerial = 0;
                //0x0f:2个字节：带-SpeechFlag(每个BIT标志任务完成情况, 每bit 代表一个任务(如上面的播报/发送..等, 0:none, 1:compelete)
                int nBeginIndex = 6 + nOffset;
                int nIndex = 6 + nOffset;
                barcode = string.Empty;
                lotno = string.Empty;
                selfID = string.Empty;

                byte type = data[5 + nOffset];

                for (int i = 0; i < 3; i++)
                {
                    SendData[i] = data[i + nOffset];

                }
                SendData[3] = data[4 + nOffset];


                nIndex = nBeginIndex;
                nSerial = data[nIndex];
                nIndex++;
                byte Querytype;
                int nBarcodelen = 0;
                int nLotnolen = 0;
                int nSelfIDlen = 0;
                Querytype = 0;
                nBarcodelen = 0;
                nSelfIDlen = 0;
                nLotnolen = 0;
                 Encoding em = System.Text.Encoding.UTF8;

                /*不需解析的*/
                switch (type)
                {
                    //0x10 表示按照货品查询
                    case 0x10:
                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;
                        nSelfIDlen = data[nIndex];
                        nIndex++;
                        nLotnolen = data[nIndex];
                        nIndex++;
                        if (nBarcodelen > 0)
                        {
                            barcode = em.GetString(data, nIndex, nBarcodelen);
                            barcode = barcode.Trim();
                            nIndex = nIndex + nBarcodelen;
                        }
                        if (nSelfIDlen > 0)
                        {
                            selfID = em.GetString(data, nIndex, nSelfIDlen);
                            selfID = selfID.Trim();
                            nIndex = nIndex + nSelfIDlen;
                        }
                        if (nLotnolen > 0)
                        {
                            lotno = em.GetString(data, nIndex, nLotnolen);
                            lotno = lotno.Trim();
                            nIndex = nIndex + nLotnolen;
                        }
                        goto case 0x01;

                    // Types 0x11 and 0x12 carry a query type and only two lengths, for barcode and
                    // selfID, so the lot stays empty.
                    case 0x11:
                    case 0x12: 
                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;
                        nSelfIDlen = data[nIndex];
                        nIndex++;
                        if (nBarcodelen > 0)
                        {
                            barcode = em.GetString(data, nIndex, nBarcodelen);
                            barcode = barcode.Trim();
                            nIndex = nIndex + nBarcodelen;
                        }
                        if (nSelfIDlen > 0)
                        {
                            selfID = em.GetString(data, nIndex, nSelfIDlen);
                            selfID = selfID.Trim();
                            nIndex = nIndex + nSelfIDlen;
                        }
                        goto case 0x01;

                    case 0x02:
                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;

                        barcode = em.GetString(data, nIndex, nBarcodelen);
                        nIndex = nIndex + nBarcodelen;
                        goto case 0x01;

                    case 0x03:
                        starttime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                    + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");

                        nIndex = nIndex + 6;
                        endtime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                    + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");

                        nIndex = nIndex + 6;


                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;

                        barcode = em.GetString(data, nIndex, nBarcodelen);
                        nIndex = nIndex + nBarcodelen;

                        goto case 0x01;

                    case 0x04:
                        starttime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                   + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");
                        nIndex = nIndex + 6;
                        endtime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                    + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");
                        nIndex = nIndex + 6;

                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;
                        nSelfIDlen = data[nIndex];
                        nIndex++;
                        nLotnolen = data[nIndex];
                        nIndex++;
                        if (nBarcodelen > 0)
                        {
                            barcode = em.GetString(data, nIndex, nBarcodelen);
                            barcode = barcode.Trim();
                            nIndex = nIndex + nBarcodelen;
                        }
                        if (nSelfIDlen > 0)
                        {
                            selfID = em.GetString(data, nIndex, nSelfIDlen);
                            selfID = selfID.Trim();
                            nIndex = nIndex + nSelfIDlen;
                        }
                        if (nLotnolen > 0)
                        {
                            lotno = em.GetString(data, nIndex, nLotnolen);
                            lotno = lotno.Trim();
                            nIndex = nIndex + nLotnolen;
                        }
                        goto case 0x01;

                    default:
                        return -2;

                    case 0x01:
                    case 0x18:
                        nType = type;
                        nDataType = Querytype;
                        // Trim removes whitespace only, so NUL characters are stripped separately
                        // here; this also cleans the type 0x02 and 0x03 barcodes, which are never
                        // trimmed.
                        barcode = barcode.Replace("\0", "");
                        selfID = selfID.Replace("\0", "");
                        lotno = lotno.Replace("\0", "");
                        break;
                }

            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -1;

            }
            return 4;
        }

        //数据发送 增加单据
        public static int AnalyseQueryData3(byte[] data, int nBytesCount, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref int nType, ref int nDataType, ref int nChannel, ref UInt32 nSerial, ref string starttime, ref string endtime, ref string bill,ref int isBlurQery)
        {
            // Parses the same frame shape as AnalyseQueryData2, adds bill-number types and reads a
            // flag from the top bit of the type byte; return codes and the SendData copy work as
            // in AnalyseQueryData.
            int nOffset = 0;

            try
            {
                nChannel = (int)data[2 + nOffset];

                byte nDataLen = data[3 + nOffset];


                nSerial = 0;
                //0x0f:2个字节：带-SpeechFlag(每个BIT标志任务完成情况, 每bit 代表一个任务(如上面的播报/发送..等, 0:none, 1:compelete)
                int nBeginIndex = 6 + nOffset;
                int nIndex = 6 + nOffset;
                barcode = string.Empty;
                lotno = string.Empty;
                selfID = string.Empty;

                byte type = data[5 + nOffset];
                // isBlurQery is cleared first, so it reports 1 only when the flag is present.
                isBlurQery = 0;
                //最高位为是否按照单据模糊查询
                if (type > 0x80)
                {
                    // The test is "greater than 0x80", so 0x90 gives flag 1 and type 0x10, while
                    // exactly 0x80 keeps the flag at 0 and, having no case, returns -2.
                    isBlurQery = 1;
                    type = (byte)(type ^ 0x80);
                }
                    
                for (int i = 0; i < 3; i++)
                {
                    SendData[i] = data[i + nOffset];

                }
                SendData[3] = data[4 + nOffset];


                nIndex = nBeginIndex;
                nSerial = data[nIndex];
                nIndex++;
                byte Querytype;
                // bill is written only by types 0x29, 0x13 and 0x14 with a non-zero length;
                // otherwise it keeps whatever the caller passed in.
                int nBilllen = 0;
                int nBarcodelen = 0;
                int nLotnolen = 0;
                int nSelfIDlen = 0;
                Querytype = 0;
                nBarcodelen = 0;
                nSelfIDlen = 0;
                nLotnolen = 0;
                Encoding em = System.Text.Encoding.UTF8;

                /*不需解析的*/
                switch (type)
                {
                    // Type 0x18 reads a query type byte before the shared tail, unlike
                    // AnalyseQueryData and AnalyseQueryData2, where 0x18 goes straight to the
                    // tail.
                    case 0x18:
                        Querytype = data[nIndex];
                        nIndex++;
                        goto case 0x01;
                    //单据*0x29、货品_批次*0x10、单据_条码*0x13、批次_条码*0x14   带上类型
                    case 0x29:
                        // Type 0x29 carries a query type and the bill text only; barcode, selfID
                        // and lot stay empty.
                        Querytype = data[nIndex];
                        nIndex++;
                        nBilllen = data[nIndex];
                        nIndex++;
                       
                        if (nBilllen > 0)
                        {
                            bill = em.GetString(data, nIndex, nBilllen);
                            bill = bill.Trim();
                            nIndex = nIndex + nBilllen;
                        }
                        goto case 0x01;
                    case 0x10:
                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;
                        nSelfIDlen = data[nIndex];
                        nIndex++;
                        nLotnolen = data[nIndex];
                        nIndex++;
                        if (nBarcodelen > 0)
                        {
                            barcode = em.GetString(data, nIndex, nBarcodelen);
                            barcode = barcode.Trim();
                            nIndex = nIndex + nBarcodelen;
                        }
                        if (nSelfIDlen > 0)
                        {
                            selfID = em.GetString(data, nIndex, nSelfIDlen);
                            selfID = selfID.Trim();
                            nIndex = nIndex + nSelfIDlen;
                        }
                        if (nLotnolen > 0)
                        {
                            lotno = em.GetString(data, nIndex, nLotnolen);
                            lotno = lotno.Trim();
                            nIndex = nIndex + nLotnolen;
                        }
                        goto case 0x01;
                    case 0x11:
                    case 0x12:
                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;
                        nSelfIDlen = data[nIndex];
                        nIndex++;
                        if (nBarcodelen > 0)
                        {
                            barcode = em.GetString(data, nIndex, nBarcodelen);
                            barcode = barcode.Trim();
                            nIndex = nIndex + nBarcodelen;
                        }
                        if (nSelfIDlen > 0)
                        {
                            selfID = em.GetString(data, nIndex, nSelfIDlen);
                            selfID = selfID.Trim();
                            nIndex = nIndex + nSelfIDlen;
                        }
                        goto case 0x01;
                    //根据单据货号查询
                    case 0x13:
                    // Types 0x13 and 0x14 carry a query type and three lengths in bill, barcode,
                    // selfID order, with the text in the same order.
                    case 0x14:
                        Querytype = data[nIndex];
                        nIndex++;
                        nBilllen = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;
                        nSelfIDlen = data[nIndex];
                        nIndex++;
                        if (nBilllen > 0)
                        {
                            bill = em.GetString(data, nIndex, nBilllen);
                            bill = bill.Trim();
                            nIndex = nIndex + nBilllen;
                        }
                        if (nBarcodelen > 0)
                        {
                            barcode = em.GetString(data, nIndex, nBarcodelen);
                            barcode = barcode.Trim();
                            nIndex = nIndex + nBarcodelen;
                        }
                        if (nSelfIDlen > 0)
                        {
                            selfID = em.GetString(data, nIndex, nSelfIDlen);
                            selfID = selfID.Trim();
                            nIndex = nIndex + nSelfIDlen;
                        }
                        goto case 0x01;

                    case 0x02:
                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;

                        barcode = em.GetString(data, nIndex, nBarcodelen);
                        nIndex = nIndex + nBarcodelen;
                        goto case 0x01;

                    case 0x03:
                        starttime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                    + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");

                        nIndex = nIndex + 6;
                        endtime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                    + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");

                        nIndex = nIndex + 6;


                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;

                        barcode = em.GetString(data, nIndex, nBarcodelen);
                        nIndex = nIndex + nBarcodelen;

                        goto case 0x01;

                    case 0x04:
                        starttime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                   + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");
                        nIndex = nIndex + 6;
                        endtime = "20" + data[nIndex + 0].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" + data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2")
                                    + ":" + data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");
                        nIndex = nIndex + 6;

                        Querytype = data[nIndex];
                        nIndex++;
                        nBarcodelen = data[nIndex];
                        nIndex++;
                        nSelfIDlen = data[nIndex];
                        nIndex++;
                        nLotnolen = data[nIndex];
                        nIndex++;
                        if (nBarcodelen > 0)
                        {
                            barcode = em.GetString(data, nIndex, nBarcodelen);
                            barcode = barcode.Trim();
                            nIndex = nIndex + nBarcodelen;
                        }
                        if (nSelfIDlen > 0)
                        {
                            selfID = em.GetString(data, nIndex, nSelfIDlen);
                            selfID = selfID.Trim();
                            nIndex = nIndex + nSelfIDlen;
                        }
                        if (nLotnolen > 0)
                        {
                            lotno = em.GetString(data, nIndex, nLotnolen);
                            lotno = lotno.Trim();
                            nIndex = nIndex + nLotnolen;
                        }
                        goto case 0x01;

                    default:
                        return -2;

                    // Only 0x01 labels the tail here, so 0x18 reaches it through its goto instead
                    // of sharing the label.
                    case 0x01:
                        nType = type;
                        nDataType = Querytype;
                        barcode = barcode.Replace("\0", "");
                        selfID = selfID.Replace("\0", "");
                        lotno = lotno.Replace("\0", "");
                        break;
                }

            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -1;

            }
            return 4;
        }

        public static int AnalyseQueryData4_lose(byte[] data, int nBytesCount, byte[] SendData, ref string barcode, ref string selfID,ref byte PackageFlag, ref int nChannel, ref UInt32 nSerial)
        {
            // Decodes a shorter frame: data[4] is copied into SendData[3], data[5] is the package
            // flag, data[6] a one-byte serial, and data[7] and data[8] the barcode and selfID
            // lengths, with the text from data[9]. There is no type dispatch, so it returns 4 on
            // success and -1 only when reading throws.
            int nOffset = 0;

            try
            {
                nChannel = data[2 + nOffset];

                byte nDataLen = data[3 + nOffset];

                nSerial = 0;
                //0x0f:2个字节：带-SpeechFlag(每个BIT标志任务完成情况, 每bit 代表一个任务(如上面的播报/发送..等, 0:none, 1:compelete)
                int nBeginIndex = 5 + nOffset;
                int nIndex = 5 + nOffset;
                barcode = string.Empty;
                selfID = string.Empty;

                byte type = data[4 + nOffset];

                for (int i = 0; i < 3; i++)
                {
                    SendData[i] = data[i + nOffset];

                }
                SendData[3] = data[4 + nOffset];


                nIndex = nBeginIndex;
                // PackageFlag is returned as the raw byte, and the one-byte serial follows it at
                // data[6].
                PackageFlag = data[nIndex];
                nIndex++;
                nSerial = data[nIndex];
                nIndex++;
                int nBarcodelen = 0;
                int nSelfIDlen = 0;

                Encoding em = System.Text.Encoding.UTF8;

                nBarcodelen = data[nIndex];
                nIndex++;
                nSelfIDlen = data[nIndex];
                nIndex++;
                // Zero lengths leave the cleared empty strings; the text is UTF-8 and trimmed, but
                // NUL characters are not removed here.
                if (nBarcodelen > 0)
                {
                    barcode = em.GetString(data, nIndex, nBarcodelen);
                    barcode = barcode.Trim();
                    nIndex = nIndex + nBarcodelen;
                }
                if (nSelfIDlen > 0)
                {
                    selfID = em.GetString(data, nIndex, nSelfIDlen);
                    selfID = selfID.Trim();
                    nIndex = nIndex + nSelfIDlen;
                }
                
            

            }
            catch (Exception ex)
            {
                // The error is logged and turned into -1, the same failure code the other query
                // parsers return.
                ClsFormInfo.LogError(ex);
                return -1;

            }
            return 4;
        }
    }
}
