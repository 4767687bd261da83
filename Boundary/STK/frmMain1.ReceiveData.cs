/*
 * Handles one raw frame from a scanning terminal. CheckData classifies the frame, and its type
 * byte is then tested three ways (as is, XOR 64, XOR 128) to pick out control frames, scan uploads
 * over the serial link, query requests, or key-scan uploads over USB. Scan uploads are parsed into
 * a ClsScanInfo, checked against the last serial number and operation time seen on their channel,
 * and passed to insertdata. Query requests are answered through one of three customer-specific
 * protocols, which build a reply in a per-port buffer and write it back on serialPort1. The
 * psLastSerial array keeps per-port and per-channel state between frames: last serial numbers,
 * cached query results, record position and the last reply. This lets repeated or follow-up
 * requests be answered from cache or paged out in chunks of USBDATALength bytes.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace Boundary.STK
{
    public partial class frmMain1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Entry point for one received frame, of which only the first nBytesCount bytes are handed
        /// to the parsers. Every path either returns early, stores a scan through insertdata, or
        /// writes a reply with serialPort1. Nothing is returned to the caller, and write failures
        /// go to CloseonError instead of propagating.
        /// </summary>
        private void receivedata(byte[] data, int nBytesCount)
        {
            // In develop mode every frame is echoed to the test log as text before any parsing, so
            // malformed frames still leave a trace.
            if (DBAccess.EAI.ClsGlobal.isDevelop)
            {
                ShowTestInfo("收到数据:" + nBytesCount.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(data, nBytesCount));
            }

            // CheckData reduces the frame to a type code. The switches below look only at its low
            // byte.
            int nType = Control.STK.ClsRealTimeControl.CheckData(data, nBytesCount);
            bool blFlag = true;
            // This first switch filters out control and rejected frames. blFlag stays true for 0,
            // 1, 3, 4, 254 and 255, which makes the method return at the check after the switch.
            // Only type 2 and byte values outside that set clear blFlag and go on to the XOR-64
            // test.
            switch ((byte)nType)
            {
                case 0:
                    // Type 0 marks a close. m_nEndFlag only counts how many have arrived, and the
                    // frame itself is not processed further.
                    m_nEndFlag++;
                    if (DBAccess.EAI.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("SHTP_CLOSE:" + m_nEndFlag.ToString());
                    }
                    break;
                // A frame classified as 254 is dropped, and only develop mode reports it.
                case 254:
                    if (DBAccess.EAI.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("验证失败");
                    }
                    break;
                case 1:
                    break;
                case 2:
                    blFlag = false;
                    break;
                case 3:
                    break;
                case 4:
                    break;
                default:
                    // 255 is counted as a start frame and consumed here. Every other unlisted
                    // value carries on to the next stage.
                    if ((byte)nType == 255)
                    {
                        m_nStartFlag++;
                    }
                    else
                    {
                        blFlag = false;
                    }
                    break;
            }
            if (blFlag)
            {
                return;
            }
            // nReturnValue is reused as the write position in SendData while replies are
            // assembled. nPackageType first receives the package marker from the parsers and later
            // holds the computed package count.
            int nReturnValue = 0;
            int nPackageType = 0;

            // Flipping bit 6 maps the frame type onto the data-frame codes: a type byte of 65
            // becomes 1 (scan upload over serial) and 66 becomes 2 (query). A type of 2 itself
            // becomes 66, hits the default case and is passed on to the XOR-128 test.
            byte bType = (byte)nType;
            bType ^= 64;

            // Setting blFlag again means every handled case below ends the method at the second
            // blFlag check. Only the default case clears it.
            blFlag = true;

            // These outputs are shared by the query branches, which fill them through ref
            // parameters of their parsers.
            string cBarcode = string.Empty;
            string cRequestManNo = string.Empty;
            string cModelNo = string.Empty;
            string cGoodName = string.Empty;
            string cModel = string.Empty;
            string cColor = string.Empty;
            int nPort = 0;
            switch (bType)
            {
                case 1:
                    // a_value receives the 4-byte acknowledgement that the parser builds for this
                    // scan, and it is written back to the terminal below.
                    byte[] a_value = new byte[4];
                    Entity.STK.ClsScanInfo objScanInfo = new Entity.STK.ClsScanInfo();
                    // Serial uploads are tagged with the configured COM port, while key-scan
                    // uploads further down are tagged with the text USB.
                    objScanInfo.nPort = DBAccess.EAI.ClsGlobal.defaultComPort;
                    bool blResult = false;
                    // One specific pairing of system number and customer code uses a parser with
                    // extra stock, comrade and operator fields, and stores its remark in cRemark3.
                    // Every other setup uses the standard parser and cRemark2. The false argument
                    // distinguishes this serial path from the key-scan call later, which passes
                    // true.
                    if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("767") && DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("RENRIRIX"))
                    {
                        blResult = Control.STK.Cls787RealTimeControl.AnalyseData2(data, nBytesCount, false, a_value, ref objScanInfo.cBarcode, ref objScanInfo.cBatch, ref objScanInfo.cProductDate, ref objScanInfo.cExpireDate, ref objScanInfo.cSelfID, ref objScanInfo.cBill, ref objScanInfo.cStock, ref objScanInfo.cComrade, ref objScanInfo.nAmount, ref objScanInfo.nPrice, ref objScanInfo.nOrginType, ref objScanInfo.nChannel, ref objScanInfo.nSerial, ref objScanInfo.cOPTime, ref objScanInfo.cMachineNo, ref objScanInfo.cOperator, ref objScanInfo.nStartFlag, ref objScanInfo.nEndFlag, ref objScanInfo.cRemark3);
                    }
                    else
                    {
                        blResult = Control.STK.ClsRealTimeControl.AnalyseData2(data, nBytesCount, false, a_value, ref objScanInfo.cBarcode, ref objScanInfo.cBatch, ref objScanInfo.cProductDate, ref objScanInfo.cExpireDate, ref objScanInfo.cSelfID, ref objScanInfo.cBill, ref objScanInfo.nAmount, ref objScanInfo.nPrice, ref objScanInfo.nOrginType, ref objScanInfo.nChannel, ref objScanInfo.nSerial, ref objScanInfo.cOPTime, ref objScanInfo.cMachineNo, ref objScanInfo.nStartFlag, ref objScanInfo.nEndFlag, ref objScanInfo.cRemark2);
                    }
                    // The acknowledgement goes out before the duplicate check, so the terminal
                    // receives it even for a frame that is then discarded. A write error is handed
                    // to CloseonError, and processing still continues.
                    try
                    {
                        serialPort1.Write(a_value, 0, 4);
                    }
                    catch (Exception ex)
                    {
                        CloseonError(ex);
                    }
                    // nChannel indexes psLastSerial, so any value outside 0 to 99 is forced to
                    // channel 1 rather than used as an index.
                    if (objScanInfo.nChannel > 99 || objScanInfo.nChannel < 0)
                    {
                        objScanInfo.nChannel = 1;
                    }
                    objScanInfo.dtReceive = DateTime.Now;
                    // A frame is a repeat when both its serial number and its operation time equal
                    // the last ones stored for that channel. Outside develop mode the repeat is
                    // dropped. In develop mode it is reported and then still inserted.
                    if (psLastSerial[objScanInfo.nChannel].nLaseSerial == (int)objScanInfo.nSerial && psLastSerial[objScanInfo.nChannel].sOPTime == objScanInfo.cOPTime)
                    {
                        if (!DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            break;
                        }
                        ShowRepeatInfo((int)objScanInfo.nSerial);
                    }
                    // The channel's last serial and time are updated even when the parse failed,
                    // so a later resend of the same frame is treated as a repeat.
                    psLastSerial[objScanInfo.nChannel].nLaseSerial = (int)objScanInfo.nSerial;
                    psLastSerial[objScanInfo.nChannel].sOPTime = objScanInfo.cOPTime;
                    // Only in develop mode does a failed parse stop the insert here. Outside it,
                    // insertdata receives objScanInfo whatever blResult holds.
                    if ((!blResult) && DBAccess.EAI.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo(BRATENO.Properties.Resources.rsErrorLength);
                        break;
                    }
                    insertdata(objScanInfo);
                    break;
                case 2:
                    #region 查询
                    // Query frames follow one of three protocols, chosen by the configured
                    // customer code. This first one answers a wide set of numbered query types.
                    // Most are answered as a single encoded buffer; two of them (23 and 80) are
                    // answered as table records paged one at a time.
                    if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("HYSOFTDB"))
                    {
                        int nRecordNo = -1;
                        bType = 0;
                        nType = 0;
                        uint nSerialNo = 0;
                        nPort = 0;
                        byte[] a_value_PRIRIZA = new byte[4];
                        string cPar1 = string.Empty;
                        string cPar2 = string.Empty;
                        string cPar3 = string.Empty;
                        int nPar1 = 0;
                        int nPar2 = 0;
                        int nPar3 = 0;
                        string cPar4 = string.Empty;
                        double dPar1 = 0;
                        double dPar2 = 0;
                        string cPar5 = string.Empty;
                        int nPar4 = 0;
                        string cPar6 = string.Empty;
                        string cPar7 = string.Empty;
                        string cPar8 = string.Empty;
                        double dPar3 = 0;
                        double dPar4 = 0;
                        // AnalyseQueryData returns the length of the acknowledgement it placed in
                        // a_value_PRIRIZA, or a negative value when the request cannot be parsed.
                        // It also yields the query type, the requested package marker, the record
                        // number, the port, the serial number and the parameters used by the
                        // handlers below.
                        nReturnValue = Control.STK.ClsPRIRIZARealTimeControl.AnalyseQueryData(data, nBytesCount, a_value_PRIRIZA, ref cBarcode, ref nType, ref nPackageType, ref nRecordNo, ref nPort, ref nSerialNo, ref cPar1, ref cPar2, ref cPar3, ref nPar1, ref nPar2, ref nPar3, ref cPar4, ref dPar1, ref dPar2, ref cPar5, ref nPar4, ref cPar6, ref cPar7, ref cPar8, ref dPar4, ref dPar3);
                        // nPort indexes psLastSerial, so out-of-range ports fall back to 1, just
                        // as channels do for scans.
                        if (nPort > 99 || nPort < 0)
                        {
                            nPort = 1;
                        }
                        // bType now holds the package marker sent by the terminal. A value of 0
                        // asks for the first package. Otherwise the high nibble is the total
                        // package count and the low nibble is the package last received.
                        bType = (byte)nPackageType;
                        if (DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("包标识:" + bType.ToString());
                            ShowTestInfo("序列号:" + nSerialNo.ToString());
                            if (nReturnValue < 0)
                            {
                                ShowTestInfo("分析出错");
                                break;
                            }
                        }
                        // Outside develop mode a parse error also ends handling, with no reply
                        // sent.
                        if (nReturnValue < 0)
                        {
                            break;
                        }
                        // SendData is allocated once per port and reused for every reply. The
                        // acknowledgement, the three header bytes and one data chunk must all fit
                        // in its 128 bytes.
                        if (psLastSerial[nPort].SendData == null)
                        {
                            psLastSerial[nPort].SendData = new byte[128];
                        }
                        // The reply starts with the acknowledgement bytes, and returnlen marks
                        // where the header will be appended.
                        for (int i = 0; i < nReturnValue; i++)
                        {
                            psLastSerial[nPort].SendData[i] = a_value_PRIRIZA[i];
                        }
                        psLastSerial[nPort].returnlen = nReturnValue;
                        // A request with the same serial number as the last one on this port is a
                        // follow-up for the next package or record. In that case the cached
                        // QueryDatas, querylen and dtData are reused instead of running the query
                        // again.
                        if (psLastSerial[nPort].nLaseQuerySerial == (int)nSerialNo)
                        {
                            if (DBAccess.EAI.ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("同一条件申请" + nSerialNo.ToString());
                            }
                        }
                        else
                        {
                            if (DBAccess.EAI.ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("不同条件申请" + nSerialNo.ToString());
                            }
                            // For a new request the paging state is reset to one record at
                            // position 1. The table-based types overwrite these values after their
                            // query.
                            psLastSerial[nPort].recordno = 1;
                            psLastSerial[nPort].recordcount = 1;
                            // QueryDatas is allocated once per port with ReadLength bytes. It
                            // holds the encoded query result that is sent out in chunks.
                            if (psLastSerial[nPort].QueryDatas == null)
                            {
                                psLastSerial[nPort].QueryDatas = new byte[ReadLength];
                            }
                            // Each query type calls its own routine, which writes its result into
                            // QueryDatas from offset 0 and returns the encoded length. A type not
                            // listed here leaves querylen and QueryDatas as they were after the
                            // previous request on this port.
                            switch (nType)
                            {
                                case 9:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.get_global_value(psLastSerial[nPort].QueryDatas, 0);
                                    break;
                                case 21:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.get_stockapply_serial_number(psLastSerial[nPort].QueryDatas, 0, cPar1, cPar2);
                                    break;
                                case 22:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.get_discountno(psLastSerial[nPort].QueryDatas, 0, cPar1);
                                    break;
                                case 23:
                                    // Type 23 returns a DataTable instead of bytes. Its rows are
                                    // encoded one at a time later, when the terminal asks for a
                                    // record number.
                                    psLastSerial[nPort].dtData = Control.STK.ClsPRIRIZARealTimeControl.get_discountnos(cPar1);
                                    break;
                                case 25:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.stockapply_goods_check(psLastSerial[nPort].QueryDatas, 0, cPar1, nPar1, cBarcode, cPar4, nPar2, nPar3, cPar3, cPar6, cPar7);
                                    break;
                                case 26:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.changed_stockamount(psLastSerial[nPort].QueryDatas, 0, cPar1, nPar1, cBarcode, dPar1, dPar2);
                                    break;
                                case 27:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.insert_stockapply(psLastSerial[nPort].QueryDatas, 0, cPar1, nPar1, cPar4, cPar5, nPar3, cPar3, nPar4);
                                    break;
                                case 37:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.changed_inorderno(psLastSerial[nPort].QueryDatas, 0, cPar1, cPar4);
                                    break;
                                case 38:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.inorder_check_goods(psLastSerial[nPort].QueryDatas, 0, cPar4, cBarcode);
                                    break;
                                case 39:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.changed_inprice(psLastSerial[nPort].QueryDatas, 0, cPar8, cBarcode, dPar4);
                                    break;
                                case 42:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.insert_inorder(psLastSerial[nPort].QueryDatas, 0, cPar4, cBarcode, nPar4, dPar2, dPar1, dPar4, cPar6, cPar5);
                                    // An insert of this type is also shown on the main form, with
                                    // its barcode, quantities, port and order number.
                                    ShowSubmitInfo("按单验收", cBarcode, dPar2, dPar4, nPort, cPar4);
                                    break;
                                case 10:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.login(psLastSerial[nPort].QueryDatas, 0, cPar8, cPar1);
                                    break;
                                case 34:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.check_inorderno(psLastSerial[nPort].QueryDatas, 0, cPar1, cPar4);
                                    break;
                                case 35:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.check_supplier(psLastSerial[nPort].QueryDatas, 0, cPar1, cPar2, cPar8);
                                    break;
                                case 36:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.goods_getgdsname(psLastSerial[nPort].QueryDatas, 0, cBarcode);
                                    break;
                                case 40:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.goods_check_seasoncircle(psLastSerial[nPort].QueryDatas, 0, cBarcode);
                                    break;
                                case 41:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.no_inorder_check_goods(psLastSerial[nPort].QueryDatas, 0, cPar1, cPar2, cPar8);
                                    break;
                                case 48:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.amount_check(psLastSerial[nPort].QueryDatas, 0, cPar8, dPar4);
                                    break;
                                case 49:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.insert_no_inorder(psLastSerial[nPort].QueryDatas, 0, cPar4, cPar1, cPar8, cPar5);
                                    break;
                                case 50:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.insert_inorderdtl(psLastSerial[nPort].QueryDatas, 0, cPar4, cBarcode, cPar1, cPar5, cPar8, dPar2, dPar1, dPar4, dPar3, cPar6, cPar7, cPar2, nPar4, (int)nSerialNo);
                                    break;
                                case 64:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.salequery_bygdsincode(psLastSerial[nPort].QueryDatas, 0, cPar1, cPar2);
                                    break;
                                case 80:
                                    // Type 80 reads the goods list with get_goods when local
                                    // queries are on or database inserts are off, and with
                                    // get_chkgoods otherwise. The row count is shown as the
                                    // download starts.
                                    if (DBAccess.EAI.ClsGlobal.isLocalQuery || !DBAccess.EAI.ClsGlobal.isInsertSoftwareDB)
                                    {
                                        psLastSerial[nPort].dtData = Control.STK.ClsPRIRIZARealTimeControl.get_goods(cPar1);
                                    }
                                    else
                                    {
                                        psLastSerial[nPort].dtData = Control.STK.ClsPRIRIZARealTimeControl.get_chkgoods(cPar1);
                                    }
                                    int nAmount = 0;
                                    if (psLastSerial[nPort].dtData != null)
                                    {
                                        nAmount = psLastSerial[nPort].dtData.Rows.Count;
                                    }
                                    ShowInfo("开始下载品名表,总记录数" + nAmount.ToString());
                                    break;
                            }
                            if (DBAccess.EAI.ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("查询数据长度:" + psLastSerial[nPort].querylen.ToString());
                                ShowTestInfo("查询数据:" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nPort].QueryDatas, psLastSerial[nPort].querylen));
                            }
                            // For the two table types, recordcount becomes the row count (0 when
                            // no table came back) and recordno is set to -1. No clamped record
                            // number can equal -1, so the first record request always takes the
                            // encoding branch below.
                            if (nType == 23 || nType == 80)
                            {
                                if (psLastSerial[nPort].dtData == null)
                                {
                                    psLastSerial[nPort].recordcount = 0;
                                }
                                else
                                {
                                    psLastSerial[nPort].recordcount = psLastSerial[nPort].dtData.Rows.Count;
                                }
                                psLastSerial[nPort].recordno = -1;
                            }
                        }
                        // An empty result, which only the table types produce, gets a fixed answer
                        // after the acknowledgement: the type, the low byte of the serial number,
                        // the package marker, and then the bytes 1, 0, 0, 0. The serial is
                        // remembered and nothing else is cached.
                        if (psLastSerial[nPort].recordcount == 0)
                        {
                            nReturnValue = psLastSerial[nPort].returnlen;
                            psLastSerial[nPort].SendData[nReturnValue] = (byte)nType;
                            nReturnValue++;
                            // Casting to byte keeps the low eight bits of the serial, so serial
                            // 300 is echoed as 44.
                            psLastSerial[nPort].SendData[nReturnValue] = (byte)nSerialNo;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = bType;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = 1;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = 0;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = 0;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = 0;
                            nReturnValue++;
                            psLastSerial[nPort].returnlen = nReturnValue;
                            try
                            {
                                serialPort1.Write(psLastSerial[nPort].SendData, 0, psLastSerial[nPort].returnlen);
                                if (DBAccess.EAI.ClsGlobal.isDevelop)
                                {
                                    ShowTestInfo("记录为0,发送数据:" + psLastSerial[nPort].returnlen.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nPort].SendData, psLastSerial[nPort].returnlen));
                                }
                            }
                            catch (Exception ex)
                            {
                                CloseonError(ex);
                            }
                            psLastSerial[nPort].nLaseQuerySerial = (int)nSerialNo;
                            break;
                        }

                        // The requested record number is clamped into the range 1 to recordcount.
                        // With 5 rows, a request for 9 becomes 5, and a request for 0 or -1
                        // becomes 1.
                        if (nRecordNo > psLastSerial[nPort].recordcount)
                        {
                            nRecordNo = psLastSerial[nPort].recordcount;
                        }
                        if (nRecordNo <= 0)
                        {
                            nRecordNo = 1;
                        }
                        // The next chunk of the existing buffer is sent when the record already
                        // encoded in QueryDatas is the one requested, or when the type is not
                        // paged by record. Otherwise the requested record is encoded first.
                        if ((psLastSerial[nPort].nLaseQuerySerial == (int)nSerialNo && psLastSerial[nPort].recordno == nRecordNo) || (nType != 23 && nType != 80))
                        {
                            if (bType == 0)
                            {
                                // A marker of 0 starts the transfer. The package count is querylen
                                // divided by USBDATALength, rounded up; it goes in the high
                                // nibble, with package 1 in the low nibble. If USBDATALength were
                                // 100, a querylen of 250 would give 3 packages and a marker of 3 *
                                // 16 + 1 = 49. An empty result gives marker 0 and no data chunk.
                                // The high nibble holds at most 15 packages.
                                nPackageType = psLastSerial[nPort].querylen / USBDATALength;
                                if (psLastSerial[nPort].querylen % USBDATALength > 0)
                                {
                                    nPackageType++;
                                }
                                if (nPackageType == 0)
                                {
                                    bType = 0;
                                }
                                else
                                {
                                    bType = (byte)(nPackageType * 16 + 1);
                                }
                            }
                            else
                            {
                                // Otherwise the low nibble is the package the terminal already has
                                // and the high nibble is the total. When the two meet, every
                                // package has been sent and the method returns without a reply.
                                // Starting from marker 49 (3 packages, package 1), the next
                                // markers are 50 and then 51; a request carrying 51 returns.
                                int rightsn = (byte)((byte)(bType << 4) >> 4);
                                int leftsn = (byte)(bType >> 4);
                                if (leftsn <= rightsn)
                                {
                                    return;
                                }
                                else
                                {
                                    rightsn++;
                                    bType = (byte)(leftsn * 16 + rightsn);
                                }
                            }
                        }
                        else
                        {
                            // This branch is reached for a paged type when the requested record
                            // changed. Record nRecordNo - 1 (zero-based) of dtData is encoded into
                            // QueryDatas together with the record count, and the transfer restarts
                            // at package 1 of that record's bytes.
                            if (psLastSerial[nPort].QueryDatas == null)
                            {
                                psLastSerial[nPort].QueryDatas = new byte[ReadLength];
                            }
                            switch (nType)
                            {
                                case 23:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.get_discountnoChar(psLastSerial[nPort].QueryDatas, 0, psLastSerial[nPort].dtData, nRecordNo - 1, psLastSerial[nPort].recordcount);
                                    break;
                                case 80:
                                    psLastSerial[nPort].querylen = Control.STK.ClsPRIRIZARealTimeControl.get_chkgoodsChar(psLastSerial[nPort].QueryDatas, 0, psLastSerial[nPort].dtData, nRecordNo - 1, psLastSerial[nPort].recordcount);
                                    break;
                            }
                            if (DBAccess.EAI.ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("查询数据长度:" + psLastSerial[nPort].querylen.ToString());
                                ShowTestInfo("查询数据:" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nPort].QueryDatas, psLastSerial[nPort].querylen));
                            }

                            nPackageType = psLastSerial[nPort].querylen / USBDATALength;
                            if (psLastSerial[nPort].querylen % USBDATALength > 0)
                            {
                                nPackageType++;
                            }
                            if (nPackageType == 0)
                            {
                                bType = 0;
                            }
                            else
                            {
                                bType = (byte)(nPackageType * 16 + 1);
                            }
                        }
                        if (DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("处理后包标识:" + bType.ToString());
                        }
                        nReturnValue = psLastSerial[nPort].returnlen;

                        // The three header bytes follow the acknowledgement: the query type, the
                        // low byte of the serial number and the package marker. packageType keeps
                        // the marker last sent to this port.
                        psLastSerial[nPort].SendData[nReturnValue] = (byte)nType;
                        nReturnValue++;
                        psLastSerial[nPort].SendData[nReturnValue] = (byte)nSerialNo;
                        nReturnValue++;
                        psLastSerial[nPort].SendData[nReturnValue] = bType;
                        nReturnValue++;
                        psLastSerial[nPort].returnlen = nReturnValue;
                        psLastSerial[nPort].packageType = bType;
                        // rightSN is the package number to send. A value of 0 means an empty
                        // result, so only the header goes out.
                        int rightSN = (byte)((byte)(bType << 4) >> 4);
                        int leftSN = (byte)(bType >> 4);
                        if (rightSN != 0)
                        {
                            int querysize = 0;
                            // Package n covers the QueryDatas bytes starting at (n - 1) *
                            // USBDATALength, and every package except the last is full length.
                            // Taking USBDATALength as 100 and querylen as 250, package 1 copies
                            // 100 bytes from offset 0 and package 3 copies 250 - 200 = 50 bytes
                            // from offset 200.
                            if (psLastSerial[nPort].querylen > rightSN * USBDATALength)
                            {
                                querysize = USBDATALength;
                            }
                            else
                            {
                                querysize = psLastSerial[nPort].querylen - (rightSN - 1) * USBDATALength;
                            }
                            for (int i = 0; i < querysize; i++)
                            {
                                psLastSerial[nPort].SendData[nReturnValue + i] = psLastSerial[nPort].QueryDatas[(rightSN - 1) * USBDATALength + i];
                                psLastSerial[nPort].returnlen = nReturnValue + querysize;
                            }
                        }
                        // A failed write goes to CloseonError. The serial and record number are
                        // still stored afterwards, so the next request with this serial is handled
                        // as a follow-up.
                        try
                        {
                            serialPort1.Write(psLastSerial[nPort].SendData, 0, psLastSerial[nPort].returnlen);
                        }
                        catch (Exception ex)
                        {
                            CloseonError(ex);
                        }
                        // The completion message is shown each time a package of the last record
                        // of the goods list is written.
                        if (nType == 80 && nRecordNo == psLastSerial[nPort].recordcount)
                        {
                            ShowInfo("下载品名表完成");
                        }
                        if (DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("发送数据:" + psLastSerial[nPort].returnlen.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nPort].SendData, psLastSerial[nPort].returnlen));
                            ShowTestInfo("记录序号:" + nRecordNo.ToString());
                        }
                        // Storing the serial and record number lets the next request with the same
                        // serial reuse the cached buffer and continue with its packages.
                        psLastSerial[nPort].nLaseQuerySerial = (int)nSerialNo;
                        psLastSerial[nPort].recordno = nRecordNo;
                        break;
                    }
                    // The second customer protocol handles fewer types. Goods lookups (21 to 23)
                    // and detail lookups (37, 38) return tables paged by record, while type 32
                    // encodes a single buffer directly.
                    if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("SOLRILIN"))
                    {
                        int nRecordNo = -1;
                        bType = 0;
                        nType = 0;
                        uint nSerialNo = 0;
                        nPort = 0;
                        byte[] a_value_BN = new byte[4];
                        // This parser supplies only the barcode as a query parameter. Its return
                        // value is used directly as the acknowledgement length.
                        nReturnValue = Control.STK.ClsBNRealTimeControl.AnalyseQueryData(data, nBytesCount, a_value_BN, ref cBarcode, ref nType, ref nPackageType, ref nRecordNo, ref nPort, ref nSerialNo);
                        if (nPort > 99 || nPort < 0)
                        {
                            nPort = 1;
                        }
                        bType = (byte)nPackageType;
                        if (DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("包标识:" + bType.ToString());
                            ShowTestInfo("序列号:" + nSerialNo.ToString());
                        }
                        // Same per-port 128-byte reply buffer as in the first protocol, created on
                        // first use.
                        if (psLastSerial[nPort].SendData == null)
                        {
                            psLastSerial[nPort].SendData = new byte[128];
                        }
                        for (int i = 0; i < nReturnValue; i++)
                        {
                            psLastSerial[nPort].SendData[i] = a_value_BN[i];
                        }
                        psLastSerial[nPort].returnlen = nReturnValue;
                        if (psLastSerial[nPort].nLaseQuerySerial == (int)nSerialNo)
                        {
                            if (DBAccess.EAI.ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("同一条件申请" + nSerialNo.ToString());
                            }
                        }
                        else
                        {
                            if (DBAccess.EAI.ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("不同条件申请" + nSerialNo.ToString());
                            }
                            // A new serial number runs the query. The cached table or buffer then
                            // serves all follow-ups with that serial.
                            switch (nType)
                            {
                                case 21:
                                case 22:
                                case 23:
                                    psLastSerial[nPort].dtData = Control.STK.ClsBNRealTimeControl.getconGoods(nType, cBarcode);
                                    break;
                                // Type 32 is the only non-paged type here, so it sets recordno and
                                // recordcount to 1 itself. The check after this switch leaves
                                // those values alone.
                                case 32:
                                    if (psLastSerial[nPort].QueryDatas == null)
                                    {
                                        psLastSerial[nPort].QueryDatas = new byte[ReadLength];
                                    }
                                    psLastSerial[nPort].querylen = Control.STK.ClsBNRealTimeControl.getBadBillInfo(psLastSerial[nPort].QueryDatas, 0);
                                    psLastSerial[nPort].recordno = 1;
                                    psLastSerial[nPort].recordcount = 1;
                                    break;
                                case 37:
                                case 38:
                                    psLastSerial[nPort].dtData = Control.STK.ClsBNRealTimeControl.getconDetail(nType, cBarcode);
                                    break;
                            }
                            // For the table types, recordcount becomes the row count (0 when no
                            // table came back) and recordno is set to -1, so the first record
                            // request is encoded fresh.
                            if (nType != 32)
                            {
                                if (psLastSerial[nPort].dtData == null)
                                {
                                    psLastSerial[nPort].recordcount = 0;
                                }
                                else
                                {
                                    psLastSerial[nPort].recordcount = psLastSerial[nPort].dtData.Rows.Count;
                                }
                                psLastSerial[nPort].recordno = -1;
                            }
                        }
                        // No rows: the same fixed answer as in the first protocol (type, serial,
                        // marker, then 1, 0, 0, 0) follows the acknowledgement.
                        if (psLastSerial[nPort].recordcount == 0)
                        {
                            nReturnValue = psLastSerial[nPort].returnlen;
                            psLastSerial[nPort].SendData[nReturnValue] = (byte)nType;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = (byte)nSerialNo;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = bType;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = 1;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = 0;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = 0;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = 0;
                            nReturnValue++;
                            psLastSerial[nPort].returnlen = nReturnValue;
                            try
                            {
                                serialPort1.Write(psLastSerial[nPort].SendData, 0, psLastSerial[nPort].returnlen);
                            }
                            catch (Exception ex)
                            {
                                CloseonError(ex);
                            }
                            psLastSerial[nPort].nLaseQuerySerial = (int)nSerialNo;
                            break;
                        }

                        if (nRecordNo > psLastSerial[nPort].recordcount)
                        {
                            nRecordNo = psLastSerial[nPort].recordcount;
                        }
                        if (nRecordNo <= 0)
                        {
                            nRecordNo = 1;
                        }
                        // Type 32, and repeated requests for the record already encoded, move on
                        // through the package sequence of the current buffer. Any other request
                        // encodes the requested row first.
                        if ((psLastSerial[nPort].nLaseQuerySerial == (int)nSerialNo && psLastSerial[nPort].recordno == nRecordNo) || nType == 32)
                        {
                            if (bType == 0)
                            {
                                nPackageType = psLastSerial[nPort].querylen / USBDATALength;
                                if (psLastSerial[nPort].querylen % USBDATALength > 0)
                                {
                                    nPackageType++;
                                }
                                if (nPackageType == 0)
                                {
                                    bType = 0;
                                }
                                else
                                {
                                    bType = (byte)(nPackageType * 16 + 1);
                                }
                            }
                            else
                            {
                                // The low nibble is the package already delivered and the high
                                // nibble is the total. Once they match, the transfer is over and
                                // the method returns without a reply.
                                int rightsn = (byte)((byte)(bType << 4) >> 4);
                                int leftsn = (byte)(bType >> 4);
                                if (leftsn <= rightsn)
                                {
                                    return;
                                }
                                else
                                {
                                    rightsn++;
                                    bType = (byte)(leftsn * 16 + rightsn);
                                }
                            }
                        }
                        else
                        {
                            if (psLastSerial[nPort].QueryDatas == null)
                            {
                                psLastSerial[nPort].QueryDatas = new byte[ReadLength];
                            }
                            // getGoodChar and getDetailChar encode one zero-based row, together
                            // with the record count, into QueryDatas and return its length.
                            switch (nType)
                            {
                                case 21:
                                case 22:
                                case 23:
                                    psLastSerial[nPort].querylen = Control.STK.ClsBNRealTimeControl.getGoodChar(psLastSerial[nPort].QueryDatas, 0, psLastSerial[nPort].dtData, nRecordNo - 1, psLastSerial[nPort].recordcount);
                                    break;
                                case 37:
                                case 38:
                                    psLastSerial[nPort].querylen = Control.STK.ClsBNRealTimeControl.getDetailChar(psLastSerial[nPort].QueryDatas, 0, psLastSerial[nPort].dtData, nRecordNo - 1, psLastSerial[nPort].recordcount);
                                    break;
                            }

                            if (DBAccess.EAI.ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("查询数据长度:" + psLastSerial[nPort].querylen.ToString());
                                ShowTestInfo("查询数据:" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nPort].QueryDatas, psLastSerial[nPort].querylen));
                            }

                            nPackageType = psLastSerial[nPort].querylen / USBDATALength;
                            if (psLastSerial[nPort].querylen % USBDATALength > 0)
                            {
                                nPackageType++;
                            }
                            if (nPackageType == 0)
                            {
                                bType = 0;
                            }
                            else
                            {
                                bType = (byte)(nPackageType * 16 + 1);
                            }
                        }
                        if (DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("处理后包标识:" + bType.ToString());
                        }
                        // The header and the chunk are assembled exactly as in the first protocol.
                        nReturnValue = psLastSerial[nPort].returnlen;

                        psLastSerial[nPort].SendData[nReturnValue] = (byte)nType;
                        nReturnValue++;
                        psLastSerial[nPort].SendData[nReturnValue] = (byte)nSerialNo;
                        nReturnValue++;
                        psLastSerial[nPort].SendData[nReturnValue] = bType;
                        nReturnValue++;
                        psLastSerial[nPort].returnlen = nReturnValue;
                        psLastSerial[nPort].packageType = bType;

                        // Package n starts at (n - 1) * USBDATALength and carries whatever is left
                        // of querylen when fewer than USBDATALength bytes remain.
                        int rightSN = (byte)((byte)(bType << 4) >> 4);
                        int leftSN = (byte)(bType >> 4);
                        if (rightSN != 0)
                        {
                            int querysize = 0;
                            if (psLastSerial[nPort].querylen > rightSN * USBDATALength)
                            {
                                querysize = USBDATALength;
                            }
                            else
                            {
                                querysize = psLastSerial[nPort].querylen - (rightSN - 1) * USBDATALength;
                            }
                            for (int i = 0; i < querysize; i++)
                            {
                                psLastSerial[nPort].SendData[nReturnValue + i] = psLastSerial[nPort].QueryDatas[(rightSN - 1) * USBDATALength + i];
                                psLastSerial[nPort].returnlen = nReturnValue + querysize;
                            }
                        }
                        try
                        {
                            serialPort1.Write(psLastSerial[nPort].SendData, 0, psLastSerial[nPort].returnlen);
                        }
                        catch (Exception ex)
                        {
                            CloseonError(ex);
                        }
                        if (DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("发送数据:" + psLastSerial[nPort].returnlen.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nPort].SendData, psLastSerial[nPort].returnlen));
                            ShowTestInfo("记录序号:" + nRecordNo.ToString());
                        }
                        // Remembering the serial and the record makes the next request with this
                        // serial a continuation.
                        psLastSerial[nPort].nLaseQuerySerial = (int)nSerialNo;
                        psLastSerial[nPort].recordno = nRecordNo;
                        break;
                    }
                    // Default protocol for all other customer codes. Its parser also fills
                    // cRequestManNo, cModelNo, cGoodName, cModel and cColor, and sets
                    // bit16LogCode, which changes the type byte echoed in multi-package replies.
                    bType = 0;
                    nType = 0;
                    uint nSN = 0;
                    nPort = 0;
                    byte[] a_value_Query = new byte[4];
                    int bit16LogCode = 0;
                    nReturnValue = Control.STK.ClsRealTimeControl.AnalyseQueryData3(data, nBytesCount, a_value_Query, ref cBarcode, ref cRequestManNo, ref cModelNo, ref nType, ref nPackageType, ref nPort, ref nSN, ref cGoodName, ref cModel, ref cColor, ref bit16LogCode);
                    if (nPort > 99 || nPort < 0)
                    {
                        nPort = 1;
                    }
                    bType = (byte)nPackageType;
                    // In this protocol a repeated serial number means the terminal missed the
                    // reply, so the last reply stored in SendData is written again unchanged.
                    // Types 17 to 20 and 24 are exempt, because for them a repeated serial is the
                    // request for the next package.
                    if (psLastSerial[nPort].nLaseQuerySerial == (int)nSN && nType != 17 && nType != 18 && nType != 19 && nType != 20 && nType != 24)
                    {
                        if (DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            ShowRepeatInfo((int)nSN);
                            ShowTestInfo("发送保留数据:" + psLastSerial[nPort].returnlen.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nPort].SendData, psLastSerial[nPort].returnlen));
                        }
                        try
                        {
                            // SendData is null until the first reply on this port; in that case
                            // nothing is resent.
                            if (psLastSerial[nPort].SendData != null)
                            {
                                serialPort1.Write(psLastSerial[nPort].SendData, 0, psLastSerial[nPort].returnlen);
                            }
                        }
                        catch (Exception ex)
                        {
                            CloseonError(ex);
                        }
                        break;
                    }
                    if (DBAccess.EAI.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("包标识:" + bType.ToString());
                        ShowTestInfo("序列号:" + nSN.ToString());
                    }
                    if (psLastSerial[nPort].SendData == null)
                    {
                        psLastSerial[nPort].SendData = new byte[128];
                    }
                    for (int i = 0; i < nReturnValue; i++)
                    {
                        psLastSerial[nPort].SendData[i] = a_value_Query[i];
                    }
                    psLastSerial[nPort].returnlen = nReturnValue;
                    // Each type appends its answer after the acknowledgement in SendData and sets
                    // returnlen to the full reply length. The write after this switch sends it.
                    switch (nType)
                    {
                        case 16:
                            string cQueryGoodName = string.Empty;
                            string cSeason = string.Empty;
                            string cCircle = string.Empty;
                            double dbPricePlan1 = 0;
                            double dbPricePlan2 = 0;
                            double dbPricePlan3 = 0;
                            // With the no-query box ticked, the lookup is skipped. The reply then
                            // carries a fixed name from the resources, empty season and circle,
                            // and zero prices.
                            if (ckbIsNotQuery.Checked)
                            {
                                cQueryGoodName = BRATENO.Properties.Resources.rsQueryEmptyGoodName;
                            }
                            else
                            {
                                // The first argument selects the local source when local queries
                                // are on or database inserts are off, the same rule as for the
                                // goods list in the first protocol.
                                objDataQueryControl.getGoodsInfo(DBAccess.EAI.ClsGlobal.isLocalQuery || !DBAccess.EAI.ClsGlobal.isInsertSoftwareDB, cBarcode, cModelNo, cRequestManNo, ref cQueryGoodName, ref cSeason, ref cCircle, ref dbPricePlan1, ref dbPricePlan2, ref dbPricePlan3);
                            }
                            // ReturnGoodsInfo writes the name, season, circle and three prices
                            // after the acknowledgement and returns the total length.
                            psLastSerial[nPort].returnlen = Control.STK.ClsRealTimeControl.ReturnGoodsInfo(psLastSerial[nPort].SendData, nReturnValue, cQueryGoodName, cSeason,
                                cCircle, dbPricePlan1, dbPricePlan2, dbPricePlan3);
                            break;

                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 24:
                            // These multi-package types run their query only for a new serial. A
                            // repeated serial continues with the next package of the cached
                            // QueryDatas.
                            if (psLastSerial[nPort].nLaseQuerySerial != (int)nSN)
                            {
                                if (psLastSerial[nPort].QueryDatas == null)
                                {
                                    psLastSerial[nPort].QueryDatas = new byte[ReadLength];
                                }
                                switch (nType)
                                {
                                    case 17:
                                        psLastSerial[nPort].querylen = objDataQueryControl.getconGoodsChar3(DBAccess.EAI.ClsGlobal.isLocalQuery, psLastSerial[nPort].QueryDatas, 0, cBarcode, cModelNo, bit16LogCode);
                                        break;
                                    case 18:
                                        psLastSerial[nPort].querylen = objDataQueryControl.getconLotsChar(DBAccess.EAI.ClsGlobal.isLocalQuery, psLastSerial[nPort].QueryDatas, 0, cBarcode, cModelNo);
                                        break;
                                    case 19:
                                        psLastSerial[nPort].querylen = objDataQueryControl.getconBillsChar(DBAccess.EAI.ClsGlobal.isLocalQuery, psLastSerial[nPort].QueryDatas, 0, cColor, cBarcode, cModelNo);
                                        break;
                                    case 24:
                                        psLastSerial[nPort].querylen = objDataQueryControl.getBillNosChar(psLastSerial[nPort].QueryDatas, 0);
                                        break;
                                    // Type 20 runs no query, so the QueryDatas and querylen left
                                    // from this port's previous request are what get paged out.
                                    case 20:
                                        break;
                                    case 21:
                                    case 22:
                                    case 23:
                                    default:
                                        return;
                                }
                                if (DBAccess.EAI.ClsGlobal.isDevelop)
                                {
                                    ShowTestInfo("查询数据长度:" + psLastSerial[nPort].querylen.ToString());
                                    ShowTestInfo("查询数据:" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nPort].QueryDatas, psLastSerial[nPort].querylen));
                                }
                                // The package count is querylen / USBDATALength rounded up; it
                                // goes in the high nibble, with package 1 in the low nibble. An
                                // empty buffer gives marker 0.
                                nPackageType = psLastSerial[nPort].querylen / USBDATALength;
                                if (psLastSerial[nPort].querylen % USBDATALength > 0)
                                {
                                    nPackageType++;
                                }
                                if (nPackageType == 0)
                                {
                                    bType = 0;
                                }
                                else
                                {
                                    bType = (byte)(nPackageType * 16 + 1);
                                }
                            }
                            else
                            {
                                int rightsn;
                                // A follow-up with marker 0 restarts the cached buffer at package
                                // 1. Otherwise the low nibble advances by one until it reaches the
                                // total in the high nibble; at that point the method returns
                                // without sending anything.
                                if (bType == 0)
                                {
                                    rightsn = psLastSerial[nPort].querylen / USBDATALength;
                                    if (psLastSerial[nPort].querylen % USBDATALength > 0)
                                    {
                                        rightsn++;
                                    }
                                    if (rightsn == 0)
                                    {
                                        bType = 0;
                                    }
                                    else
                                    {
                                        bType = (byte)(rightsn * 16 + 1);
                                    }
                                }
                                else
                                {
                                    rightsn = (byte)((byte)(bType << 4) >> 4);
                                    int leftsn = (byte)(bType >> 4);
                                    if (leftsn <= rightsn)
                                    {
                                        return;
                                    }
                                    else
                                    {
                                        rightsn++;
                                        bType = (byte)(leftsn * 16 + rightsn);
                                    }
                                }
                            }
                            if (DBAccess.EAI.ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("处理后包标识:" + bType.ToString());
                            }
                            nReturnValue = psLastSerial[nPort].returnlen;
                            // When bit16LogCode is 1, the echoed type byte has its top bit
                            // flipped, so type 17 goes out as 145. Any other value echoes the type
                            // unchanged.
                            if (bit16LogCode == 1)
                            {
                                psLastSerial[nPort].SendData[nReturnValue] = (byte)nType;
                                psLastSerial[nPort].SendData[nReturnValue] = (byte)(psLastSerial[nPort].SendData[nReturnValue] ^ 0x80);
                            }
                            else
                            {
                                psLastSerial[nPort].SendData[nReturnValue] = (byte)nType;
                            }
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = (byte)nSN;
                            nReturnValue++;
                            psLastSerial[nPort].SendData[nReturnValue] = bType;
                            nReturnValue++;
                            psLastSerial[nPort].returnlen = nReturnValue;
                            psLastSerial[nPort].packageType = bType;
                            // Package rightSN is copied from offset (rightSN - 1) * USBDATALength.
                            // Marker 0 sends only the header.
                            int rightSN = (byte)((byte)(bType << 4) >> 4);
                            int leftSN = (byte)(bType >> 4);
                            if (rightSN == 0)
                            {
                            }
                            else
                            {
                                int querysize = 0;
                                if (psLastSerial[nPort].querylen > rightSN * USBDATALength)
                                {
                                    querysize = USBDATALength;
                                }
                                else
                                {
                                    querysize = psLastSerial[nPort].querylen - (rightSN - 1) * USBDATALength;
                                }
                                for (int i = 0; i < querysize; i++)
                                {
                                    psLastSerial[nPort].SendData[nReturnValue + i] = psLastSerial[nPort].QueryDatas[(rightSN - 1) * USBDATALength + i];
                                    psLastSerial[nPort].returnlen = nReturnValue + querysize;
                                }
                            }
                            break;
                        // Types 1 to 4 build their reply directly in SendData after the
                        // acknowledgement instead of going through QueryDatas. Types 2 to 4 also
                        // pass the raw package type byte and the parsed text fields.
                        case 1:
                            psLastSerial[nPort].returnlen = objDataQueryControl.getRecordChar(psLastSerial[nPort].SendData, nReturnValue);
                            break;
                        case 2:
                        case 3:
                        case 4:
                            psLastSerial[nPort].returnlen = objDataQueryControl.getTypeRecordChar(psLastSerial[nPort].SendData, nReturnValue, (byte)nPackageType, cBarcode, cGoodName, cModel, cModelNo, cRequestManNo);
                            break;
                        case 21:
                        case 22:
                        case 23:
                        // Types 21 to 23 and any unlisted type return with no reply and without
                        // updating nLaseQuerySerial.
                        default:
                            return;
                    }
                    // A write failure is passed to CloseonError, and the serial is still recorded
                    // after it.
                    try
                    {
                        serialPort1.Write(psLastSerial[nPort].SendData, 0, psLastSerial[nPort].returnlen);
                    }
                    catch (Exception ex)
                    {
                        CloseonError(ex);
                    }
                    if (DBAccess.EAI.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("发送数据:" + psLastSerial[nPort].returnlen.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nPort].SendData, psLastSerial[nPort].returnlen));
                    }
                    // The stored serial drives both the resend check at the top of this branch and
                    // the package continuation for types 17 to 20 and 24.
                    psLastSerial[nPort].nLaseQuerySerial = (int)nSN;
                    break;
                    #endregion
                // These data types are accepted but not processed. They keep blFlag true, so the
                // method ends at the next check.
                case 3:
                    break;
                case 4:
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    break;
                case 20:
                    break;
                // Only unlisted data types fall through to the USB key-scan test.
                default:
                    blFlag = false;
                    break;
            }
            if (blFlag)
            {
                return;
            }

            // Flipping the top bit of the original type selects key-scan uploads: a type byte of
            // 131 gives 3 here, and 19 gives 147. All other values end the method with nothing
            // done.
            bType = (byte)nType;
            bType ^= 128;

            blFlag = true;
            if ((bType == 3) || (bType == 147))
            {
                #region 按键扫描
                byte[] a_value = new byte[4];
                Entity.STK.ClsScanInfo objScanInfo = new Entity.STK.ClsScanInfo();
                // Key-scan uploads are tagged as USB instead of with a COM port.
                objScanInfo.nPort = "USB";
                // Same customer-specific choice of parser as for serial scans, with the flag
                // argument set to true instead of false. The parse result is kept in blFlag.
                if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("767") && DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("RENRIRIX"))
                {
                    blFlag = Control.STK.Cls787RealTimeControl.AnalyseData2(data, nBytesCount, true, a_value, ref objScanInfo.cBarcode, ref objScanInfo.cBatch, ref objScanInfo.cProductDate, ref objScanInfo.cExpireDate, ref objScanInfo.cSelfID, ref objScanInfo.cBill, ref objScanInfo.cStock, ref objScanInfo.cComrade, ref objScanInfo.nAmount, ref objScanInfo.nPrice, ref objScanInfo.nOrginType, ref objScanInfo.nChannel, ref objScanInfo.nSerial, ref objScanInfo.cOPTime, ref objScanInfo.cMachineNo, ref objScanInfo.cOperator, ref objScanInfo.nStartFlag, ref objScanInfo.nEndFlag, ref objScanInfo.cRemark3);
                }
                else
                {
                    blFlag = Control.STK.ClsRealTimeControl.AnalyseData2(data, nBytesCount, true, a_value, ref objScanInfo.cBarcode, ref objScanInfo.cBatch, ref objScanInfo.cProductDate, ref objScanInfo.cExpireDate, ref objScanInfo.cSelfID, ref objScanInfo.cBill, ref objScanInfo.nAmount, ref objScanInfo.nPrice, ref objScanInfo.nOrginType, ref objScanInfo.nChannel, ref objScanInfo.nSerial, ref objScanInfo.cOPTime, ref objScanInfo.cMachineNo, ref objScanInfo.nStartFlag, ref objScanInfo.nEndFlag, ref objScanInfo.cRemark2);
                }
                objScanInfo.dtReceive = DateTime.Now;
                // The channel is clamped to 0 to 99 before it indexes psLastSerial, falling back
                // to 1.
                if (objScanInfo.nChannel > 99 || objScanInfo.nChannel < 0)
                {
                    objScanInfo.nChannel = 1;
                }
                // Duplicates are detected by serial and operation time per channel, using the same
                // psLastSerial entries as serial-port scans. Outside develop mode a duplicate ends
                // the method here.
                if (psLastSerial[objScanInfo.nChannel].nLaseSerial == (int)objScanInfo.nSerial && psLastSerial[objScanInfo.nChannel].sOPTime == objScanInfo.cOPTime)
                {
                    if (!DBAccess.EAI.ClsGlobal.isDevelop)
                    {
                        return;
                    }
                    ShowRepeatInfo((int)objScanInfo.nSerial);
                }
                // These values are stored before the parse-result check, so even a failed frame
                // becomes the reference for the next duplicate test.
                psLastSerial[objScanInfo.nChannel].nLaseSerial = (int)objScanInfo.nSerial;
                psLastSerial[objScanInfo.nChannel].sOPTime = objScanInfo.cOPTime;
                // As on the serial path, only develop mode stops a failed parse from being
                // inserted.
                if ((!blFlag) && DBAccess.EAI.ClsGlobal.isDevelop)
                {
                    ShowTestInfo(BRATENO.Properties.Resources.rsErrorLength);
                    return;
                }
                insertdata(objScanInfo);
                #endregion
            }
        }
    }
}
