/*
 * Decodes and builds byte frames exchanged with a device. CheckData checks an incoming frame and
 * returns a status code that tells how to handle it, with 245 and 254 as its error results.
 * AnalyseData2 parses the body of a 0xFD 0xFA sale frame and fills a reply header in SendData.
 * GetOpenCode and GetCloseCode write the three-byte 0xFD 0xFC commands that
 * MemoryCompare433MRespond accepts as replies. ReturnGoodsInfo and ReturnGoodsInfo3 write a goods
 * record into a caller buffer and return the next free index, and the two AnalyseQueryData methods
 * decode query frames into strings. The methods share no fields but read settings from ClsGlobal.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    public class Cls787RealTimeControl : ClsCOMMonitorControl
    {
        /// <summary>
        /// Returns a code chosen from the first bytes of the frame. Two short frames that start
        /// with 1 return a control byte with its high bit flipped. A checksummed 0xFA sale frame
        /// returns 0x40 XOR its type byte, and a 0xFC reply returns its status byte. A malformed
        /// frame returns 245, a checksum mismatch returns 254, and fewer than 3 bytes always
        /// returns 245.
        /// </summary>
        public static int CheckData(byte[] data, int nBytesCount)
        {
            if (nBytesCount < 3)
            {
                return 245; /* Request to verify data again: Incorrect data received. */
            }

            //检查前3位以判断是否不需要特殊处理的数据
            //打开 253, 252, 255
            //关闭 253, 252, 0
            if (data[0] == 1)
            {
                // A frame starting with 1 skips the 0xFD test only when its third byte is 3 or
                // 147. Flipping the high bit turns 3 into 0x83 (131) and 147 (0x93) into 0x13
                // (19). Any other third byte falls through to the 0xFD test and returns 245.
                if (data[2] == 3 || data[2] == 147)
                {
                    return (byte)(0x80 ^ data[2]);
                }
            }

            if (0XFD != data[0])
            {
                return 245; /* Request to verify data again: Incorrect data received. */
            }

            byte nCmdType = (byte)data[1];
            switch (nCmdType)
            {
                case 0xFA: //sale data
                    // A sale frame needs at least 8 bytes and a type byte at index 4 in 1 to 4 or
                    // 17 to 20; anything else returns 245 before the checksum is read.
                    if (nBytesCount < 8
                        || (1 != (byte)data[4] && 2 != (byte)data[4] && 3 != (byte)data[4] && 4 != (byte)data[4] &&
                        17 != (byte)data[4] && 18 != (byte)data[4] && 19 != (byte)data[4] && 20 != (byte)data[4] &&
                        2 != (byte)data[4] 
                        ))
                    {
                        return 245; /* Request to verify data again: Incorrect data received. */
                    }

                    byte len, checksum, flag, checkbit, RFU;
                    int offset = 2;
                    long checksum1 = 0;
                    // The byte at index 3 gives the position of the two trailing check bytes, so
                    // the frame must hold at least len + 2 bytes.
                    len = data[offset + 1];
                    if (len + 2 > nBytesCount)
                    {
                        return 245; /* Request to verify data again: Incorrect data received. */
                    }
                    checksum = data[len];       //校验值第一字节是校验和的高8位
                    flag = data[len + 1];
                    // Sums the bytes from index 2 up to, but not including, index len. The high
                    // byte of the sum mod 65536 must equal data[len] and the low byte must equal
                    // data[len + 1]; for example, a sum of 0x0157 needs 0x01 then 0x57.
                    for (int i = offset; i < len; i++)
                    {
                        checksum1 = checksum1 + (int)((byte)data[i]);
                    }
                    checkbit = (byte)((checksum1 % 65536) / 256);
                    RFU = (byte)((checksum1 % 65536) % 256);
                    if (checksum != checkbit || flag != RFU)
                    {
                        return 254; /* Checksum error */
                    }
                    else
                    {
                        // The success code is the type byte with bit 6 toggled: type 1 gives 0x41
                        // (65) and type 17 (0x11) gives 0x51 (81).
                        return (byte)(0x40 ^ data[4]);
                    }
                case 0xFC:
                    if (MemoryCompare433MRespond(data, nBytesCount))
                    {
                        // A valid reply returns its status byte unchanged, which is 0xFF (255) or
                        // 0 to 4.
                        return (byte)((byte)data[2]);
                    }
                    else
                    {
                        return 245; /* Request to verify data again: Incorrect data received. */
                    }
                default:
                    return 245; /* Request to verify data again: Incorrect data received. */
            }
        }
        /// <summary>
        /// Accepts a 0xFD 0xFC frame whose third byte is 0xFF or 0 to 4, so the bytes written by
        /// GetOpenCode and GetCloseCode both pass. A length under 3 returns false before any byte
        /// is indexed.
        /// </summary>
        public static bool MemoryCompare433MRespond(byte[] b2, int length)
        {
            if (length < 3)
            {
                return false;
            }
            return b2[0] == 0xFD
                && b2[1] == 0xFC
                && (b2[2] == 0xFF || b2[2] == 0x00 || b2[2] == 0x01 || b2[2] == 0x02 || b2[2] == 0x03 || b2[2] == 0x04)
                ;
        }
        /// <summary>
        /// Writes the open command into the first three bytes. The array must hold at least 3
        /// bytes, and any later bytes are left as they were.
        /// </summary>
        public static void GetOpenCode(byte[] SendData)
        {
            //0XFD,0XFC,0XFF,
            SendData[0] = 0XFD;
            SendData[1] = 0XFC;
            SendData[2] = 0XFF;
        }
        /// <summary>
        /// Same frame as GetOpenCode, but with 0 as the third byte.
        /// </summary>
        public static void GetCloseCode(byte[] SendData)
        {
            //0XFD,0XFC,0X00,
            SendData[0] = 0XFD;
            SendData[1] = 0XFC;
            SendData[2] = 0;
        }

        /// <summary>
        /// Parses a sale frame into the ref outputs and writes the reply header FD FA channel 01
        /// into SendData, which must hold at least 4 bytes. Numeric fields sit at fixed offsets,
        /// and the variable-length strings follow in a fixed order with lengths taken from a
        /// header. Any exception, such as reading past a short buffer, is logged and returns false.
        /// Outputs set before the failure keep their new values, while nType, qty, price, nChannel
        /// and cOPTime are assigned only after every field has been read.
        /// </summary>
        public static bool AnalyseData2(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData,
            ref string barcode, ref string lotno, ref string productDate, ref string expireDate,
            ref string selfID, ref string BillNo, ref string stock, ref string comrade,
            ref double qty, ref double price, ref int nType, ref int nChannel, ref uint nSerial, ref string cOPTime,
            ref string cmachine, ref string oper, ref int nStartFlag, ref int nEndFlag, ref string Encrypt
            )
        {
            try
            {

                //0XFD,0XFA,0X81,0X01,0X02,0XFE,0XBA,0XB7,0X57,0X20,0X08,0X10,0X06,0X10,0X12,0X14,0X52,0X00,0X00,0X00,0X3C,0X00,0X02,0X57,0X96
                int s = 1;
                if (isUSBUPLoad)
                {
                    s = 1;
                }
                else
                {
                    s = 0;
                }

                // The channel is read from index 3 for USB uploads and from index 2 otherwise.
                int nChl = data[2 + s];

                if (isUSBUPLoad)
                {
                    s = -2;
                }
                else
                {
                    s = 0;
                }
                int itemindex = 0;
                int itembarcode = 0;
                int iteminventoryNo = 0;
                int increateDate = 0;
                int inBillNo = 0;
                int intransactionNo = 0;
                int CMachine = 0;
                int oper2 = 0;
                if (isUSBUPLoad)
                {
                    s = -1;
                }
                else
                {
                    s = 0;
                }
                nSerial = 0;

                // Field offsets start at index 4 for USB uploads (s = -1) and at index 5
                // otherwise; the -2 assigned above is replaced before it is used.
                int inlenth = 5 + s;
                int itemindex_ChangeFlag = data[inlenth];
                // Keeps only the low four bits of the type byte. The byte cast drops the high
                // nibble that was shifted out, so 0x81 becomes 0x10 and then 1.
                itemindex_ChangeFlag = (byte)(itemindex_ChangeFlag << 4);
                itemindex_ChangeFlag = itemindex_ChangeFlag >> 4;
                inlenth = inlenth + 1;
                // Each of the six length bytes keeps its low six bits the same way, so 0xC5 gives
                // 5. In order they are barcode, selfID, lot/date, bill number, stock and comrade,
                // and their strings follow the numeric fields in that order.
                itembarcode = (byte)(data[inlenth] << 2) >> 2;
                inlenth = inlenth + 1;
                iteminventoryNo = (byte)(data[inlenth] << 2) >> 2;
                inlenth = inlenth + 1;
                increateDate = (byte)(data[inlenth] << 2) >> 2;
                inlenth = inlenth + 1;

                inBillNo = (byte)(data[inlenth] << 2) >> 2;


                inlenth = inlenth + 1;
                intransactionNo = (byte)(data[inlenth] << 2) >> 2;
                inlenth = inlenth + 1;
                itemindex = (byte)(data[inlenth] << 2) >> 2;
                inlenth = inlenth + 1;


                // The last two lengths, for cmachine and oper, use the whole byte without masking.
                CMachine = (int)(data[inlenth]);
                inlenth++;
                oper2 = (int)(data[inlenth]);

                // Steps past the oper length and one more byte that is not read.
                inlenth++;
                inlenth++;

                SendData[0] = 0XFD;
                SendData[1] = 0XFA;
                SendData[2] = (byte)nChl;
                SendData[3] = 0X01;


                // Two-byte big-endian serial, so 0x01 0x02 gives 258.
                nSerial = data[inlenth] * 256u + data[inlenth + 1];
                inlenth = inlenth + 2;

                // Each date byte is printed as two hex digits, so a BCD byte 0x12 becomes the text
                // 12. The century prefix is fixed, and nothing checks that the result is a real
                // date.
                string ds = "20" + data[inlenth].ToString("X2") + "-" + data[inlenth + 1].ToString("X2") + "-" + data[inlenth + 2].ToString("X2")
                    + " " + data[inlenth + 3].ToString("X2") + ":" + data[inlenth + 4].ToString("X2") + ":" + data[inlenth + 5].ToString("X2");
                inlenth = inlenth + 6;


                // 0xA1 sets nEndFlag to 0 and any other value sets it to 1; the byte after the
                // flag is skipped by the step of 2.
                if (data[inlenth] == 0xA1)
                {
                    nEndFlag = 0; //开机
                }
                else
                {
                    nEndFlag = 1; //关机
                }
                inlenth = inlenth + 2;

                // Four-byte big-endian raw price. It is divided by 10 to the power
                // defaultNumberUpPrice, or by 100 when that setting is zero or negative. Raw 1234
                // gives 12.34 by default, or 1.234 with a setting of 3.
                double fprice = data[inlenth] * 256 * 256 * 256 + data[inlenth + 1] * 256 * 256 + data[inlenth + 2] * 256 + data[inlenth + 3];
                if (ClsGlobal.defaultNumberUpPrice <= 0)
                {
                    fprice = fprice / 100.0;
                }
                else
                {
                    fprice = fprice / Math.Pow(10, ClsGlobal.defaultNumberUpPrice);
                }
                inlenth = inlenth + 4;
                //小MID特殊处理没有小数点

                if ((ClsGlobal.defaultCustomer.Equals("SYVOTEC")) && itemindex_ChangeFlag == 0)
                {
                    // For SYVOTEC with type 0 the price is divided by 100 again, so raw 1234 ends
                    // as 0.1234 at the default scale.
                    fprice = fprice / 100.0;
                }

                // Quantity uses the same four-byte layout and scaling, with its own setting
                // defaultNumberUpQty.
                double fqty = data[inlenth] * 256 * 256 * 256 + data[inlenth + 1] * 256 * 256 + data[inlenth + 2] * 256 + data[inlenth + 3];
                if (ClsGlobal.defaultNumberUpQty <= 0)
                {
                    fqty = fqty / 100.0;
                }
                else
                {
                    fqty = fqty / Math.Pow(10, ClsGlobal.defaultNumberUpQty);
                }
                inlenth = inlenth + 4;

                // Strings are decoded with Encoding.Default, the system ANSI code page, and then
                // trimmed. A zero length leaves the field empty and consumes no bytes.
                Encoding aMsg = System.Text.Encoding.Default;
                if (itembarcode > 0)
                {
                    barcode = aMsg.GetString(data, inlenth, itembarcode);
                    barcode = barcode.Trim();
                    inlenth = inlenth + itembarcode;
                }
                else
                {
                    barcode = string.Empty;
                }
                if (iteminventoryNo > 0)
                {
                    selfID = aMsg.GetString(data, inlenth, iteminventoryNo);
                    selfID = selfID.Trim();
                    inlenth = inlenth + iteminventoryNo;
                }
                else
                {
                    selfID = string.Empty;
                }
                productDate = string.Empty;
                expireDate = string.Empty;
                //先收日期，再收批次,批次为简单批次(09)时肯定把日期也传了进来
                //联合批次为0
                if (increateDate > 0)
                {
                    // Trim also strips a leading tab, so the split result no longer shows it. That
                    // is why the raw first byte is tested for 0x09: a leading tab means a
                    // date-only field (production, expiry), otherwise the field is lot,
                    // production, expiry. Parts that are missing stay empty.
                    lotno = aMsg.GetString(data, inlenth, increateDate);
                    lotno = lotno.Trim();
                    string[] lns = lotno.Split('\t');
                    lotno = string.Empty;
                    //简单批次不收批次只传两个日期
                    if (data[inlenth] == 0x09)
                    {
                        if (lns.Length > 0)
                        {
                            productDate = lns[0];
                        }
                        if (lns.Length > 1)
                        {
                            expireDate = lns[1];
                        }
                    }
                    else
                    {
                        if (lns.Length > 0)
                        {
                            lotno = lns[0];
                        }
                        if (lns.Length > 1)
                        {
                            productDate = lns[1];
                        }
                        if (lns.Length > 2)
                        {
                            expireDate = lns[2];
                        }
                    }
                    if (ClsGlobal.ProcessLotDateLine)
                    {

                        DateTime dt;
                        // With ProcessLotDateLine on, a date of at least six characters has its
                        // NUL characters removed and is reformatted from yyyyMMdd to yyyy-MM-dd.
                        // Text that does not parse in that format is kept as it is.
                        if (productDate.Length >= 6)
                        {
                            productDate = productDate.Replace("\0", "");
                            try
                            {
                                dt = DateTime.ParseExact(productDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                                productDate = dt.ToString("yyyy-MM-dd");
                            }
                            catch (Exception)
                            {
                                productDate = productDate;
                            }

                        }
                        if (expireDate.Length >= 6)
                        {
                            expireDate = expireDate.Replace("\0", "");
                            try
                            {
                                dt = DateTime.ParseExact(expireDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                                expireDate = dt.ToString("yyyy-MM-dd");
                            }
                            catch (Exception)
                            {
                                expireDate = expireDate;
                            }
                        }
                    }
                    // The cursor moves by the declared length, not by the length of the trimmed
                    // text, so later fields stay aligned.
                    inlenth = inlenth + increateDate;

                }
                else
                {
                    lotno = string.Empty;
                }
                if (inBillNo > 0)
                {
                    BillNo = aMsg.GetString(data, inlenth, inBillNo);
                    BillNo = BillNo.Trim();
                    inlenth = inlenth + inBillNo;
                }
                else
                {
                    BillNo = string.Empty;
                }
                if (intransactionNo > 0)
                {
                    stock = aMsg.GetString(data, inlenth, intransactionNo);
                    stock = stock.Trim();
                    inlenth = inlenth + intransactionNo;
                }
                else
                {
                    stock = string.Empty;
                }
                if (itemindex > 0)
                {
                    comrade = aMsg.GetString(data, inlenth, itemindex);
                    comrade = comrade.Trim();
                    inlenth = inlenth + itemindex;
                }
                else
                {
                    comrade = string.Empty;
                }
                Encrypt = string.Empty;
                if (CMachine > 0)
                {
                    cmachine = aMsg.GetString(data, inlenth, CMachine);
                    cmachine = cmachine.Trim();
                    string[] cms = cmachine.Split('\t');
                    cmachine = string.Empty;
                    // Same leading-tab rule as the lot field: a field that starts with a tab holds
                    // only Encrypt, otherwise it holds cmachine and then Encrypt.
                    if (data[inlenth] == 0x09)
                    {
                        if (cms.Length > 0)
                        {
                            Encrypt = cms[0];
                        }

                    }
                    else
                    {
                        if (cms.Length > 0)
                        {
                            cmachine = cms[0];
                        }
                        if (cms.Length > 1)
                        {
                            Encrypt = cms[1];
                        }

                    }
                    inlenth = inlenth + CMachine;

                }
                else
                {
                    cmachine = string.Empty;
                }
                if (oper2 > 0)
                {
                    oper = aMsg.GetString(data, inlenth, oper2);
                    oper = oper.Trim();
                    inlenth = inlenth + oper2;
                }
                else
                {
                    oper = string.Empty;
                }
                nType = itemindex_ChangeFlag;
                qty = fqty;
                price = fprice;
                nChannel = nChl;
                cOPTime = ds;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes a goods record at data[start] and returns the index just past it, so records can
        /// be written one after another. The layout is a name/spec length byte, a unit length byte,
        /// then in price, out price and stock as four-byte big-endian values times 100. After that
        /// come the name (at most 30 bytes), a space, byte 7, the spec and a 0, then the unit and a
        /// 0. The caller must make data large enough for the whole record.
        /// </summary>
        public static int ReturnGoodsInfo(byte[] data, int start,
              string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice)
        {
            int inslen = start;
            int strgoodnameFlaglen;
            int unitFlaglen;
            byte[] bt;
            //商品名加规格2+32
            int recordlen = 0;
            recordlen = strgoodname.Length + strspec.Length;
            // Both length slots are first filled with character counts. Once the text is written,
            // they are overwritten with the encoded byte count plus one for the terminator. The
            // name/spec slot stays 0 when both strings are empty.
            data[inslen] = (byte)recordlen;
            strgoodnameFlaglen = inslen;
            inslen++;
            data[inslen] = (byte)strunit.Length;
            unitFlaglen = inslen;
            inslen++;

            // Convert.ToInt32 rounds the scaled value to the nearest integer. Reversing the
            // BitConverter bytes gives big-endian order on a little-endian machine, so 12.5
            // becomes 1250 and is written 00 00 04 E2.
            bt = BitConverter.GetBytes(Convert.ToInt32(inprice * 100.0));
            data[inslen] = bt[3];
            data[inslen + 1] = bt[2];
            data[inslen + 2] = bt[1];
            data[inslen + 3] = bt[0];
            inslen = inslen + 4;

            bt = BitConverter.GetBytes(Convert.ToInt32(outprice * 100.0));
            data[inslen] = bt[3];
            data[inslen + 1] = bt[2];
            data[inslen + 2] = bt[1];
            data[inslen + 3] = bt[0];
            inslen = inslen + 4;

            bt = BitConverter.GetBytes(Convert.ToInt32(stockqty * 100.0));
            data[inslen] = bt[3];
            data[inslen + 1] = bt[2];
            data[inslen + 2] = bt[1];
            data[inslen + 3] = bt[0];
            inslen = inslen + 4;

            if (recordlen > 0)
            {
                bt = System.Text.Encoding.Default.GetBytes(strgoodname);
                // A name longer than 30 encoded bytes is cut to 30, which can split a multi-byte
                // character.
                if (bt.Length > 30)
                {
                    for (int j = 0; j < 30; j++)
                    {
                        data[inslen + j] = bt[j];
                    }
                    recordlen = 30;
                    inslen = inslen + 30;
                }
                else
                {
                    for (int j = 0; j < bt.Length; j++)
                    {
                        data[inslen + j] = bt[j];
                    }
                    recordlen = bt.Length;
                    inslen = inslen + bt.Length;
                }
                data[inslen] = 32;
                inslen++;
                recordlen++;
                data[inslen] = 7;
                inslen++;
                recordlen++;
                bt = System.Text.Encoding.Default.GetBytes(strspec);
                for (int j = 0; j < bt.Length; j++)
                {
                    data[inslen + j] = bt[j];
                }
                recordlen += bt.Length;
                inslen = inslen + bt.Length;

                // For example, a 4-byte name and a 3-byte spec give 4 + 2 + 3 = 9, which is stored
                // as 10 to count the terminator.
                data[strgoodnameFlaglen] = (byte)(recordlen + 1);
                data[inslen] = 0;
                inslen = inslen + 1;
            }
            if (strunit.Length > 0)
            {
                bt = System.Text.Encoding.Default.GetBytes(strunit);
                data[unitFlaglen] = (byte)(bt.Length + 1);
                for (int j = 0; j < bt.Length; j++)
                {
                    data[inslen + j] = bt[j];
                }
                inslen = inslen + bt.Length;
                data[inslen] = 0;
                inslen = inslen + 1;
            }
            return inslen;
        }


        /// <summary>
        /// Writes the extended goods record and returns the index after it. The header has five
        /// bytes: code slot (with lotmanage added), barcode slot, name slot, spec/unit slot and
        /// lotcount. Next come in price, out price, second out price and stock as big-endian values
        /// times 100. The body then holds barcode, strbm, name and spec-tab-unit, each ending in 0
        /// and each written only when its text is non-empty.
        /// </summary>
        public static int ReturnGoodsInfo3(byte[] data, int start,
              string strbm, string strbarcode, string strgoodname, string strspec, string strunit, double stockqty,
            double inprice, double outprice, double outprice2, int lotcount, int lotmanage)
        {
            int inslen = start;
            int lotnameFlaglen, strbarcodeFlaglen, strgoodnameFlaglen, SFlaglen, unitFlanleng;
            byte[] bt;
            int recordlen = 0;
            data[inslen] = (byte)(lotmanage + strbm.Length);
            lotnameFlaglen = inslen;
            inslen++;
            data[inslen] = (byte)strbarcode.Length;
            strbarcodeFlaglen = inslen;
            inslen++;
            data[inslen] = (byte)strgoodname.Length;
            strgoodnameFlaglen = inslen;
            inslen++;
            recordlen = strspec.Length + strunit.Length;
            data[inslen] = (byte)(recordlen);
            SFlaglen = inslen;
            inslen++;
            data[inslen] = (byte)(lotcount);
            inslen++;
            bt = BitConverter.GetBytes(Convert.ToInt32(inprice * 100.0));
            data[inslen] = bt[3];
            data[inslen + 1] = bt[2];
            data[inslen + 2] = bt[1];
            data[inslen + 3] = bt[0];
            inslen = inslen + 4;

            bt = BitConverter.GetBytes(Convert.ToInt32(outprice * 100.0));
            data[inslen] = bt[3];
            data[inslen + 1] = bt[2];
            data[inslen + 2] = bt[1];
            data[inslen + 3] = bt[0];
            inslen = inslen + 4;

            bt = BitConverter.GetBytes(Convert.ToInt32(outprice2 * 100.0));
            data[inslen] = bt[3];
            data[inslen + 1] = bt[2];
            data[inslen + 2] = bt[1];
            data[inslen + 3] = bt[0];
            inslen = inslen + 4;


            bt = BitConverter.GetBytes(Convert.ToInt32(stockqty * 100.0));
            data[inslen] = bt[3];
            data[inslen + 1] = bt[2];
            data[inslen + 2] = bt[1];
            data[inslen + 3] = bt[0];
            inslen = inslen + 4;

            if (strbarcode.Length > 0)
            {
                bt = System.Text.Encoding.Default.GetBytes(strbarcode);

                data[strbarcodeFlaglen] = (byte)(bt.Length + 1);
                for (int j = 0; j < bt.Length; j++)
                {
                    data[inslen + j] = bt[j];
                }
                inslen = inslen + bt.Length;
                data[inslen] = 0;
                inslen = inslen + 1;
            }
            if (strbm.Length > 0)
            {
                bt = System.Text.Encoding.Default.GetBytes(strbm);

                // The code slot holds lotmanage plus the byte count plus one, so lotmanage 1 and a
                // 5-byte code give 7.
                data[lotnameFlaglen] = (byte)(lotmanage + bt.Length + 1);
                for (int j = 0; j < bt.Length; j++)
                {
                    data[inslen + j] = bt[j];
                }
                inslen = inslen + bt.Length;
                data[inslen] = 0;
                inslen = inslen + 1;
            }
            if (strgoodname.Length > 0)
            {
                bt = System.Text.Encoding.Default.GetBytes(strgoodname);
                // Names are cut at 30 bytes, the same as in ReturnGoodsInfo.
                if (bt.Length > 30)
                {
                    for (int j = 0; j < 30; j++)
                    {
                        data[inslen + j] = bt[j];
                    }
                    data[strgoodnameFlaglen] = (byte)(30 + 1);
                    inslen = inslen + 30;
                }
                else
                {
                    for (int j = 0; j < bt.Length; j++)
                    {
                        data[inslen + j] = bt[j];
                    }
                    data[strgoodnameFlaglen] = (byte)(bt.Length + 1);
                    inslen = inslen + bt.Length;
                }
                data[inslen] = 0;
                inslen = inslen + 1;
            }
            // This block runs when spec or unit is non-empty, and it writes the tab separator even
            // when spec is empty.
            if (recordlen > 0)
            {
                //数量单位在一起的情况
                bt = System.Text.Encoding.Default.GetBytes(strspec);
                for (int j = 0; j < bt.Length; j++)
                {
                    data[inslen + j] = bt[j];
                }
                recordlen = bt.Length;
                inslen = inslen + bt.Length;
                data[inslen] = 9;
                inslen = inslen + 1;
                recordlen = recordlen + 1;

                bt = System.Text.Encoding.Default.GetBytes(strunit);
                data[SFlaglen] = (byte)(bt.Length + 1);
                for (int j = 0; j < bt.Length; j++)
                {
                    data[inslen + j] = bt[j];
                }
                recordlen = recordlen + bt.Length;
                inslen = inslen + bt.Length;

                // The slot first receives the unit count and is then overwritten with the size of
                // the whole field. A 3-byte spec and a 2-byte unit give 3 + 1 + 2 = 6, stored as
                // 7.
                data[SFlaglen] = (byte)(recordlen + 1);
                data[inslen] = 0;
                inslen = inslen + 1;
            }
            return inslen;
        }

        /// <summary>
        /// Decodes a query frame with the channel at index 2, type at 5, serial at 6 and data type
        /// at 7. Lengths for bill, barcode and selfID sit at 8 to 10, one byte is skipped, and the
        /// UTF-8 strings start at index 12. Bytes 0 to 2 and 4 are copied into the first four bytes
        /// of SendData as the reply header. Returns 4 on success, or -1 after logging an exception.
        /// </summary>
        public static int AnalyseQueryData3(byte[] data, int nBytesCount, byte[] SendData,
          ref int nType, ref int nDataType, ref int nChannel, ref uint nSerial, ref string bill, ref string barcode, ref string selfID)
        {
            int s = 0;
            try
            {
                nChannel = data[2 + s];
                int flag = (int)(data[3 + s]);

                nSerial = 0;

                int itemindex = 0;
                int itembarcode = 0;
                int iteminventoryNo = 0;
                int inBill = 0;

                int inlenth = 6 + s;
                int lenth = 6 + s;
                barcode = string.Empty;
                selfID = string.Empty;


                // A value above 128 has its top bit cleared, so 0x81 gives 1; exactly 128 is kept
                // as is.
                int itemindex_ChangeFlag = (int)data[5 + s];
                if (itemindex_ChangeFlag > 128)
                {
                    itemindex_ChangeFlag = itemindex_ChangeFlag ^ 128;
                }
                for (int i = 0; i < 3; i++)
                {
                    SendData[i] = data[i + s];
                }
                SendData[3] = data[4 + s];

                lenth = inlenth;
                nSerial = data[lenth];
                lenth++;

                byte itemlength = 0;
                itembarcode = 0;
                iteminventoryNo = 0;
                Encoding aMsg = System.Text.Encoding.UTF8;

                itemlength = data[lenth]; //0X57                
                lenth++;
                inBill = data[lenth];
                lenth++;
                itembarcode = data[lenth];
                lenth++;
                iteminventoryNo = data[lenth];
                lenth++;
                lenth++;
                // bill is written only when its length is non-zero, so a zero length leaves the
                // caller's value unchanged. barcode and selfID, by contrast, were reset to empty
                // above.
                if (inBill > 0)
                {
                    bill = aMsg.GetString(data, lenth, inBill);
                    bill = bill.Trim();
                    lenth = lenth + inBill;
                }
                if (itembarcode > 0)
                {
                    barcode = aMsg.GetString(data, lenth, itembarcode);
                    barcode = barcode.Trim();
                    lenth = lenth + itembarcode;
                }
                if (iteminventoryNo > 0)
                {
                    selfID = aMsg.GetString(data, lenth, iteminventoryNo);
                    selfID = selfID.Trim();
                    lenth = lenth + iteminventoryNo;
                }
                nType = itemindex_ChangeFlag;
                nDataType = (int)itemlength;
                barcode = barcode.Replace("\0", "");
                selfID = selfID.Replace("\0", "");
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -1;
            }
            return 4;
        }

        /// <summary>
        /// The frame starts like the one read by AnalyseQueryData3, but the type byte is passed
        /// through unmasked. A two-byte big-endian record number follows the data type, so 0x01
        /// 0x2C gives 300. Four length bytes then give four UTF-8 strings read in order, and a zero
        /// length yields an empty string. Returns 4, or -1 after logging an exception.
        /// </summary>
        public static int AnalyseQueryData(byte[] data, int nBytesCount, byte[] SendData,
            ref int nType, ref int nDataType, ref int nChannel, ref uint nSerial, ref int recordno, ref string strparam1, ref string strparam2, ref string strparam3, ref string strparam4)
        {
            int s = 0;
            try
            {

                nChannel = data[2 + s];
                int flag = (int)(data[3 + s]);

                nSerial = 0;

                int itemindex = 0;
                int itembarcode = 0;
                int iteminventoryNo = 0;
                int itemoperid = 0;

                int inlenth = 6 + s;
                int lenth = 6 + s;



                int itemindex_ChangeFlag = (int)data[5 + s];
                for (int i = 0; i < 3; i++)
                {
                    SendData[i] = data[i + s];
                }
                SendData[3] = data[4 + s];

                lenth = inlenth;
                nSerial = data[lenth];
                lenth++;

                byte itemlength = 0;
                itembarcode = 0;
                iteminventoryNo = 0;
                Encoding aMsg = System.Text.Encoding.UTF8;

                itemlength = data[lenth]; //0X57                
                lenth++;
                recordno = (int)(data[lenth] * 256 + data[lenth + 1]);
                lenth = lenth + 2;
                nType = itemindex_ChangeFlag;
                nDataType = (int)itemlength;

                itembarcode = data[lenth];
                lenth++;
                itemindex = data[lenth];
                lenth++;
                iteminventoryNo = data[lenth];
                lenth++;
                itemoperid = data[lenth];
                lenth++;
                // Lengths are not checked against nBytesCount, so a declared length that runs past
                // the buffer throws and ends in the -1 path.
                strparam1 = aMsg.GetString(data, lenth, itembarcode);
                strparam1 = strparam1.Trim().Replace("\0", "");
                lenth = lenth + itembarcode;
                strparam2 = aMsg.GetString(data, lenth, itemindex);
                strparam2 = strparam2.Trim().Replace("\0", "");
                lenth = lenth + itemindex;
                strparam3 = aMsg.GetString(data, lenth, iteminventoryNo);
                strparam3 = strparam3.Trim().Replace("\0", "");
                lenth = lenth + iteminventoryNo;
                strparam4 = aMsg.GetString(data, lenth, itemoperid);
                strparam4 = strparam4.Trim().Replace("\0", "");
                lenth = lenth + itemoperid;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -1;
            }
            return 4;
        }
    }
}
