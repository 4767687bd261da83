/*
 * Validates and decodes WIFI packets received as byte arrays. CheckWIFIData checks the frame: its
 * header bytes, declared length, type byte and a 16-bit additive checksum. It returns the type
 * byte at offset 6 or an error code. AnalyseQueryDataWIFI and AnalyseQueryDataWIFIX7 then read a
 * query packet: they copy header bytes into SendData for the reply and return the command's text
 * and time fields through ref parameters. The X7 variant uses a one-byte package index, a
 * blur-query flag bit and different field orders per command.
 */
using System;
using System.Text;
using System.Data;
namespace Control.STK
{
    /// <summary>
    /// WIFI通信类
    /// </summary>
    public class ClsWIFIRealTimeControl : ClsCOMMonitorControl
    {
       
        #region 校验接收数据包是否正确
        /// <summary>
        /// 校验接收数据包是否正确
        /// </summary>
        /// <returns>数据包校验未通过返回245或254，通过则返回包类型</returns>
        public static int CheckWIFIData(byte[] data, int nBytesCount
            , ref int nLength
            , ref int nPackSerial
            , ref int endPosid)
        {
            //如果报文长度小于或等于8
            if (nBytesCount < 9)
            {
                // A frame needs at least 9 bytes, because later checks read bytes up to offset 6
                // and the declared length at offsets 4 and 5.
                return 245;
            }

            //发送入库标志
            if (0xFD != data[0])
            {

                return 245;
            }

            //转发标志
            if (0xFA != data[1])
            {

                return 245;
            }

            //所属类型 1数据上行包 2数据下行包 3短包命令
            if (0x01 != data[6]
                && 0x02 != data[6]
                && 0x03 != data[6]
                && 0x04 != data[6]
                && 0x11 != data[6]
                && 0x12 != data[6]
                && 0x13 != data[6]
                && 0x14 != data[6]
                && 0x02 != data[6]
                && 0x60 != data[6])
            {
                // Any type byte outside the listed values is rejected here with the same 245 code
                // as a bad header.
                return 245;
            }
            // Offset 2 is where the checksummed region starts, and the length word sits at nPos +
            // 2 and nPos + 3.
            int nPos = 2;
            byte cLOW;
            byte cHi;

            long temp = 0;
            // Offset 2 goes to endPosid and offset 3 to nPackSerial before any length or checksum
            // check, so both are set even when 245 or 254 comes back later.
            endPosid = data[2];
            nPackSerial = data[3];
            //获取数据包的长度

            nLength = data[nPos + 2] * 256 + data[nPos + 3];

            //数据包长度必须在实际接收的数据范围内
            if (nLength < nPos + 2 || nLength > nBytesCount || nLength > data.Length)
            {
                // The declared length must fit within both nBytesCount and the array, so the
                // checksum bytes at nLength - 2 and nLength - 1 can be read safely.
                return 245;
            }

            //取出消息包中的校验码
            cLOW = data[nLength - 2];
            // The last two bytes of the declared frame hold the checksum. The byte at nLength - 2
            // is compared with the sum's high byte and the byte at nLength - 1 with its low byte.
            cHi = data[nLength - 1];

            //校验码比较
            for (int i = nPos; i < nLength - 2; i++)
            {
                // The sum covers offsets 2 through nLength - 3, so it includes the length word and
                // type byte but not the leading FD FA or the checksum itself.
                temp += (int)data[i];
            }

            byte cTempHi = (byte)((temp % 65536) / 256);
            byte cTempLOW = (byte)((temp % 65536) % 256);
            // Example: nLength 12, and bytes 2 through 9 sum to 4660 (0x1234). Byte 10 must then
            // be 0x12 and byte 11 must be 0x34, or 254 is returned.
            if (cLOW != cTempHi || cHi != cTempLOW)
            {
                return 254;
            }
            // Error codes 245 and 254 are not among the accepted type values, so callers can tell
            // a failure from a valid type.
            return data[6];
        }
        #endregion

        #region 解析查询、登录、心跳和用户验证回来的数据
        /// <summary>
        /// 解析查询、登录、心跳和用户验证回来的数据
        /// </summary>
        public static int AnalyseQueryDataWIFI(byte[] data, int nBytesCount, byte[] SendData
            , ref string barcode
            , ref string lotno, ref string selfID, ref int nType, ref int packageindex
            , ref int nChannel, ref uint nSerial, ref string starttime, ref string endtime, ref string bill, ref int isBlurQery)
        {

            // nix is an extra offset added to the header reads. At 0, the channel comes from byte
            // 2 and the copied handle from bytes 0 to 2.
            int nix = 0;
            //解析报文头
            try
            {
                nChannel = (int)data[2 + nix];
                nSerial = (uint)data[3];
                nSerial = 0;

                //解析报文指令

                //NET层通过通讯道发送进来的包：
                int nPos = 6 + nix;

                barcode = string.Empty;
                lotno = string.Empty;
                selfID = string.Empty;
                // The command byte at offset 7 picks the field layout parsed below, and it becomes
                // nType when parsing succeeds.
                byte sbyte1 = data[7];
                isBlurQery = 0;
                int bIndex, aIndex, mIndex;
                //句柄

                for (int i = 0; i < 3; i++)
                {
                    SendData[i] = data[i + nix];
                }

                //系统类型
                SendData[3] = data[4 + nix];
                // The package index is a big-endian 16-bit value from bytes 8 and 9, so text
                // fields start at offset 10.
                packageindex = data[8] * 256 + data[9];

                nPos = 10;
                bIndex = 0;
                aIndex = 0;
                mIndex = 0;
                System.Text.Encoding utf8 = System.Text.Encoding.UTF8;


                switch (sbyte1)
                {
                    case 0x01:
                    case 0x04:
                    case 0x05:
                    case 0x11://出库汇总查询          17
                    case 0x12://装车单汇总查询
                    case 0x13://单证汇总查询
                    case 0x14://盘点单汇总查询
                    case 0x9A:
                    case 0x9B:
                    case 0x9C:
                    case 0x9D:
                    case 0x9E:
                        // This layout has three length bytes first, then the barcode, selfID and
                        // bill texts in that order. A zero length skips the field, and bill then
                        // keeps whatever value the caller passed in.
                        bIndex = data[nPos]; nPos++;
                        aIndex = data[nPos]; nPos++;
                        mIndex = data[nPos]; nPos++;
                        if (bIndex > 0)
                        {
                            barcode = utf8.GetString(data, nPos, bIndex);
                            barcode = barcode.Trim();
                            nPos += bIndex;
                        }
                        if (aIndex > 0)
                        {
                            selfID = utf8.GetString(data, nPos, aIndex);
                            selfID = selfID.Trim();
                            nPos += aIndex;
                        }
                        if (mIndex > 0)
                        {
                            bill = utf8.GetString(data, nPos, mIndex);
                            bill = bill.Trim();
                            nPos += mIndex;
                        }
                        break;
                    case 0x02: //条码查询
                        bIndex = data[nPos]; nPos++;
                        // One length byte is followed by the barcode. It is not trimmed here,
                        // though NUL characters are stripped after the switch.
                        barcode = utf8.GetString(data, nPos, bIndex);
                        nPos += bIndex;
                        break;
                    case 0x03: //装车单下载
                        // Each time byte is printed as two hex digits, so BCD-coded bytes read as
                        // decimal text (0x12 becomes "12"). "20" is put in front of the year byte.
                        // Two 6-byte stamps (start, then end) come before the barcode.
                        starttime = ("20" + data[nPos].ToString("X2")) + "-" + data[nPos + 1].ToString("X2") + "-" + data[nPos + 2].ToString("X2") + " "
                            + data[nPos + 3].ToString("X2") + ":" + data[nPos + 4].ToString("X2") + ":" + data[nPos + 5].ToString("X2");
                        nPos += 6;
                        endtime = ("20" + data[nPos].ToString("X2")) + "-" + data[nPos + 1].ToString("X2") + "-" + data[nPos + 2].ToString("X2") + " "
                            + data[nPos + 3].ToString("X2") + ":" + data[nPos + 4].ToString("X2") + ":" + data[nPos + 5].ToString("X2");
                        nPos += 6;
                        bIndex = data[nPos]; nPos++;
                        barcode = utf8.GetString(data, nPos, bIndex);
                        nPos += bIndex;
                        break;

                    default:
                        // An unknown command returns -2 before nType is assigned, so nType keeps
                        // its old value.
                        return -2;
                }
                nType = sbyte1;
                // UTF-8 decoding keeps embedded zero bytes as NUL characters, and they are removed
                // from these three outputs.
                barcode = barcode.Replace("\0", "");
                selfID = selfID.Replace("\0", "");
                lotno = lotno.Replace("\0", "");
            }
            catch (Exception e)
            {
                // Any exception, such as a length byte pointing past the end of the array, is
                // passed to ClsFormInfo.LogError and turned into -1. Outputs set before the
                // failure stay changed.
                Boundary.BRATANIA.ClsFormInfo.LogError(e);
                return -1;
            }


            // 4 means the packet was parsed.
            return 4;

        }

        public static int AnalyseQueryDataWIFIX7(byte[] data, int nBytesCount, byte[] SendData
            , ref string barcode
            , ref string lotno, ref string selfID, ref int nType, ref int packageindex
            , ref int nChannel, ref uint nSerial, ref string starttime, ref string endtime, ref string bill, ref int isBlurQery)
        {
         
            int nix = 0;
            //解析报文头
            try
            {
                nChannel = (int)data[2 + nix];
                nSerial = (uint)data[3];
                nSerial = 0;

                //解析报文指令

                //NET层通过通讯道发送进来的包：
                int nPos = 6 + nix;

                barcode = string.Empty;
                lotno = string.Empty;
                selfID = string.Empty;
                byte sbyte1 = data[7];
                isBlurQery = 0;
                // Bit 7 of the command byte marks a blur query. Example: 0x91 sets isBlurQery to 1
                // and becomes command 0x11. Exactly 0x80 is not above 128, so it stays 0x80 and
                // falls to -2.
                if (sbyte1 > 128)
                {
                    isBlurQery = 1;
                    sbyte1 = (byte)((int)sbyte1 ^ 128);
                }
                int bIndex, aIndex, mIndex, nlng;
                //句柄

                for (int i = 0; i < 3; i++)
                {
                    SendData[i] = data[i + nix];
                }

                //系统类型
                SendData[3] = data[4 + nix];
                // Here the package index is only byte 8, so fields start at offset 9, one byte
                // earlier than in AnalyseQueryDataWIFI.
                packageindex = data[8];

                nPos = 9;
                bIndex = 0;
                aIndex = 0;
                mIndex = 0;
                nlng = 0;
                int itemlng = 0;
                System.Text.Encoding utf8 = System.Text.Encoding.UTF8;


                switch (sbyte1)
                {
                    case 0x11://出库汇总查询          17
                    case 0x12://装车单汇总查询
                    case 0x13://单证汇总查询
                    case 0x14://盘点单汇总查询
                        // For the summary queries the order differs from AnalyseQueryDataWIFI:
                        // bill comes first, then barcode, then selfID, each with its own leading
                        // length byte.
                        nlng = data[nPos]; nPos++;
                        itemlng = data[nPos]; nPos++;
                        mIndex = data[nPos]; nPos++;
                        if (nlng > 0)
                        {
                            bill = utf8.GetString(data, nPos, nlng);
                            bill = bill.Trim();
                            nPos += nlng;
                        }
                        if (itemlng > 0)
                        {
                            barcode = utf8.GetString(data, nPos, itemlng);
                            barcode = barcode.Trim();
                            nPos += itemlng;
                        }
                        if (mIndex > 0)
                        {
                            selfID = utf8.GetString(data, nPos, mIndex);
                            selfID = selfID.Trim();
                            nPos += mIndex;
                        }
                        break;
                    case 0x02: //条码查询
                        bIndex = data[nPos]; nPos++;
                        barcode = utf8.GetString(data, nPos, bIndex);
                        nPos += bIndex;
                        break;
                    case 0x03: //出库单下载
                        starttime = ("20" + data[nPos].ToString("X2")) + "-" + data[nPos + 1].ToString("X2") + "-" + data[nPos + 2].ToString("X2") + " "
                            + data[nPos + 3].ToString("X2") + ":" + data[nPos + 4].ToString("X2") + ":" + data[nPos + 5].ToString("X2");
                        nPos += 6;
                        endtime = ("20" + data[nPos].ToString("X2")) + "-" + data[nPos + 1].ToString("X2") + "-" + data[nPos + 2].ToString("X2") + " "
                            + data[nPos + 3].ToString("X2") + ":" + data[nPos + 4].ToString("X2") + ":" + data[nPos + 5].ToString("X2");
                        nPos += 6;
                        bIndex = data[nPos]; nPos++;
                        barcode = utf8.GetString(data, nPos, bIndex);
                        nPos += bIndex;
                        break;
                    case 0x04: //验证功能权限
                        // Command 0x04 carries two BCD timestamps like 0x03. They are followed by
                        // three length bytes and the barcode, selfID and lotno texts. This is the
                        // only case in either method that fills lotno from the packet.
                        starttime = ("20" + data[nPos].ToString("X2")) + "-" + data[nPos + 1].ToString("X2") + "-" + data[nPos + 2].ToString("X2") + " "
                            + data[nPos + 3].ToString("X2") + ":" + data[nPos + 4].ToString("X2") + ":" + data[nPos + 5].ToString("X2");
                        nPos += 6;
                        endtime = ("20" + data[nPos].ToString("X2")) + "-" + data[nPos + 1].ToString("X2") + "-" + data[nPos + 2].ToString("X2") + " "
                            + data[nPos + 3].ToString("X2") + ":" + data[nPos + 4].ToString("X2") + ":" + data[nPos + 5].ToString("X2");
                        nPos += 6;

                        bIndex = data[nPos]; nPos++;
                         aIndex = data[nPos]; nPos++;
                        mIndex = data[nPos]; nPos++;
                        if (bIndex > 0)
                        {
                            barcode = utf8.GetString(data, nPos, bIndex);
                            barcode = barcode.Trim();
                            nPos += bIndex;
                        }
                        if (aIndex > 0)
                        {
                            selfID = utf8.GetString(data, nPos, aIndex);
                            selfID = selfID.Trim();
                            nPos += aIndex;
                        }
                        if (mIndex > 0)
                        {
                            lotno = utf8.GetString(data, nPos, mIndex);
                            lotno = lotno.Trim();
                            nPos += mIndex;
                        }
                        break;

                    default:
                        // Command bytes outside 0x02 to 0x04 and 0x11 to 0x14, after the blur bit
                        // is cleared, give -2.
                        return -2;
                }
                nType = sbyte1;
                barcode = barcode.Replace("\0", "");
                selfID = selfID.Replace("\0", "");
                lotno = lotno.Replace("\0", "");
            }
            catch (Exception e)
            {
                // Exceptions are logged and mapped to -1 in the same way as in
                // AnalyseQueryDataWIFI.
                Boundary.BRATANIA.ClsFormInfo.LogError(e);
                return -1;
            }


            return 4;

        }

        #endregion





    }
}
