using System;
using System.IO;
using System.Text;
using Boundary.BRATANIA;

namespace Control.STK
{
    /// <summary>
    /// 资产盘点版本的终端通讯：解析终端上传的扫描记录（串口帧和 USB 记录），生成下载到终端的资产设备信息表。
    /// 记录的帧格式与 ClsRealTimeControl.AnalyseData 相同，只是第三个字符串是单号（资产所在的单据/位置），
    /// 不是批号；价格字段照样占 4 个字节，但资产盘点不用。
    /// </summary>
    public class ClsASSETRealTimeControl : ClsCOMMonitorControl
    {
        /// <summary>
        /// 帧的固定部分（不含三个字符串）：串口、无线帧 25 个字节，USB 记录 22 个字节。
        /// </summary>
        private const int FIXEDLENGTH = 25;
        private const int FIXEDLENGTHUSB = 22;

        /// <summary>
        /// 解析一条扫描记录，并在 SendData 中填好 4 个字节的应答（FD FA 终端号 01）。
        /// 串口帧：[2]终端号 [3]长度 [5]类型(低 4 位) [6]条码长(低 6 位) [7]自编码长(低 5 位) [8]单号长(低 5 位)
        /// [9-10]流水号 [11-16]BCD 时间 YY MM DD hh mm ss [17-20]价格×100 [21-24]数量×100（高字节在前），
        /// 然后依次是条码、自编码、单号（UTF-8）。USB 记录：终端号在 [3]，长度在 [1]，类型在 [4]，其后各项前移一个字节。
        /// 长度与各字符串长度不符、或解析出错时返回 false。
        /// </summary>
        public bool AnalyseData(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData, ref string barcode, ref string selfID,
            ref string billNo, ref double qty, ref int nType, ref int nChannel, ref uint nSerial, ref string cOPTime)
        {
            try
            {
                int nPosID = isUSBUPLoad ? data[3] : data[2];
                byte nDataLen = isUSBUPLoad ? data[1] : data[3];
                int nIndex = isUSBUPLoad ? 4 : 5;

                nSerial = 0;
                // Only the low nibble of the record type byte is the type.
                byte type = (byte)(data[nIndex] & 0x0F);
                nIndex++;
                int nBarcodelen = data[nIndex] & 0x3F;
                nIndex++;
                int nSelfIDlen = data[nIndex] & 0x1F;
                nIndex++;
                int nBillNolen = data[nIndex] & 0x1F;
                nIndex++;

                // The reply header is filled in before the length check, so SendData holds it even
                // when this method returns false.
                SendData[0] = SHTP_STX;
                SendData[1] = SHTP_DATA_FLAG;
                SendData[2] = (byte)nPosID;
                SendData[3] = IN_DATA;

                int fixedLength = isUSBUPLoad ? FIXEDLENGTHUSB : FIXEDLENGTH;
                if (nDataLen != fixedLength + nBarcodelen + nSelfIDlen + nBillNolen)
                {
                    return false;
                }

                nSerial = data[nIndex] * 256u + data[nIndex + 1];
                nIndex += 2;

                string cTime = "20" + data[nIndex].ToString("X2") + "-" + data[nIndex + 1].ToString("X2") + "-" +
                               data[nIndex + 2].ToString("X2") + " " + data[nIndex + 3].ToString("X2") + ":" +
                               data[nIndex + 4].ToString("X2") + ":" + data[nIndex + 5].ToString("X2");
                nIndex += 6;

                // The price is not used for assets; its four bytes are skipped.
                nIndex += 4;

                double count = ((data[nIndex] * 256.0 + data[nIndex + 1]) * 256.0 + data[nIndex + 2]) * 256.0 + data[nIndex + 3];
                count = count / 100;
                nIndex += 4;

                Encoding em = Encoding.UTF8;
                barcode = ReadString(em, data, ref nIndex, nBarcodelen);
                selfID = ReadString(em, data, ref nIndex, nSelfIDlen);
                billNo = ReadString(em, data, ref nIndex, nBillNolen);

                nType = type;
                qty = count;
                nChannel = nPosID;
                cOPTime = cTime;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 生成下载到终端的资产设备信息表：本地商品（资产）表写成 GOODS.DLF 格式的商品文件和按编码查找的 GOODS.IDX 索引文件
        /// （两文件格式，与 9800 两文件下载相同，见 ClsFZFileOPControl.getGoodsFileIndex）。
        /// 资产资料总是从 Excel 导入本地表，所以只读本地表。
        /// </summary>
        /// <param name="fileDir">文件目录，不存在时新建</param>
        /// <param name="filepathname">商品文件全路径</param>
        /// <param name="filePathNameIndex">索引文件全路径</param>
        /// <returns>记录数；-1 没有取到数据表，-2 写文件出错，-3 目录不能建立</returns>
        public int getGoodsFileIndex(string fileDir, string filepathname, string filePathNameIndex)
        {
            try
            {
                if (!string.IsNullOrEmpty(fileDir) && !Directory.Exists(fileDir))
                {
                    Directory.CreateDirectory(fileDir);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(fileDir);
                return -3;
            }
            ClsFZFileOPControl fileControl = new ClsFZFileOPControl();
            return fileControl.getGoodsFileIndex(true, filepathname, filePathNameIndex);
        }

        private static string ReadString(Encoding em, byte[] data, ref int nIndex, int length)
        {
            if (length <= 0)
            {
                return string.Empty;
            }
            string value = em.GetString(data, nIndex, length).Trim();
            nIndex += length;
            return value;
        }
    }
}
