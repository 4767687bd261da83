/*
 * Receives UDP packets from wireless scanners, drops repeated packets by serial number, splits
 * data packets into scan records, stores each record and sends an acknowledgement back to the
 * sender. openListener must succeed before WIFIMonitor is called, because every reply goes out
 * through the same listener socket; closeListener releases it and clears the inherited data. All
 * per-sender state lives in the inherited UDPSocketInfos array, indexed by the position id passed
 * to WIFIMonitor: the last accepted serial, a repeat counter and a running insert count. setData
 * starts a new session by storing the branch number and zeroing every slot's insert count.
 */
using System;
using System.Text;
using DBAccess.EAI;

using System.Data;
using BRATENO.Properties;
using System.Net.Sockets;
using System.Windows.Forms;

using Control;
using Control.STK;

using Entity.PutAway;
using Entity.STK;

namespace Control.STK
{
    /// <summary>
    /// Adds the UDP socket and the packet handling to ClsWIFIParent, whose per-slot table, logging,
    /// storing and refresh members this class uses.
    /// </summary>
    public class ClsWIFIControl: ClsWIFIParent
    {
        public ClsWIFIControl()
        {
        }
        #region Udp
        /// <summary>
        /// Stays null until openListener succeeds and is set back to null by closeListener;
        /// WIFIMonitor hands it to every WIFIPutMessage reply.
        /// </summary>
        protected UdpClient listener = null;
        /// <summary>
        /// Read-only access to the listener, which is null while no socket is open.
        /// </summary>
        public UdpClient uselistener
        {
            get
            {
                return this.listener;
            }
        }
        /// <summary>
        /// Zeroes every slot's insertcount so that the running totals passed to Freshdata count
        /// from this call onward.
        /// </summary>
        public void setData(string branch_no)
        {
            this.select_branch_no = branch_no;

            for (int i = 0; i < this.UDPSocketInfos.Length; i++)
            {
                this.UDPSocketInfos[i].insertcount = 0;
            }
        }

        /// <summary>
        /// Only binds when no listener exists yet, so a second call returns true without rebinding
        /// the port.
        /// </summary>
        public bool openListener()
        {
            if (this.listener == null)
            {
                try
                {
                    // Binds ClsGlobal.defaultSocketPort on all local interfaces; this throws if
                    // another socket already holds the port.
                    this.listener = new UdpClient(ClsGlobal.defaultSocketPort);

                    this.listener.EnableBroadcast = false;
                    this.listener.Client.ReceiveBufferSize = 4096;
                    // Builds an IOControl code by OR-ing the input flag bit, the vendor bits and
                    // 12, then passes it a false value produced by BitConverter.
                    int IOC_IN = unchecked((int)0x80000000);
                    int IOC_VENDOR = 0x18000000;
                    byte[] OptionInValue;
                    OptionInValue = BitConverter.GetBytes(System.Convert.ToBoolean(false));
                    uint optionan = (uint)(IOC_IN | IOC_VENDOR | 12);
                    this.listener.Client.IOControl((int)optionan, OptionInValue, null);
                }
                catch (System.Exception e)
                {

                    ShowThreadInfo(CommResource.rsOPFail);
                    ShowThreadInfo(e.Message);
                    // Closes whatever client was created before the failure; the caller only sees
                    // false plus the two log lines.
                    if (this.listener != null)
                        this.listener.Close();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Also works when nothing is open; CrearData runs either way and the result is always
        /// true.
        /// </summary>
        public bool closeListener()
        {
            if (this.listener != null)
            {
                this.listener.Close();

                this.listener = null;
            }
            CrearData();
            return true;
        }

        /// <summary>
        /// Dispatches one received packet by Command. endPosid picks the UDPSocketInfos slot, and
        /// the reply goes to clientIP:clientPort. It always returns an empty string, so callers
        /// learn nothing from the result.
        /// </summary>
        public string WIFIMonitor(int listenport, byte[] wifivalues, byte Command, string clientIP, int clientPort, int nDataLength, int nPackSerial, int endPosid)
        {
            this.m_Process_Flag = false;
            int positionID = endPosid;
            byte[] sendback = new byte[1];
            byte[] sendback2 = new byte[1];
            // Counts how many times in a row the incoming serial equals the slot's nPACKSERIAL;
            // any other serial resets the count to 0.
            if (nPackSerial == this.UDPSocketInfos[positionID].nPACKSERIAL)
            {
                this.UDPSocketInfos[positionID].nREPEATCOUNT++;
            }
            else
            {
                this.UDPSocketInfos[positionID].nREPEATCOUNT = 0;
            }
            if (this.UDPSocketInfos[positionID].nREPEATCOUNT > 10 && ClsGlobal.isDevelop)
            {
                this.ShowThreadInfo(positionID + "重复" + this.UDPSocketInfos[positionID].nREPEATCOUNT);
            }
            switch (Command)
            {
                case 1:
                    // A packet counts as a duplicate when its serial equals the last accepted one
                    // or is lower by less than 200. With nSERIAL 500, serials 301 to 500 are
                    // duplicates, while 300, 501 or anything higher is accepted and becomes the
                    // new nSERIAL. Duplicates are still acknowledged so the sender can move on,
                    // but nothing is stored.
                    if (nPackSerial == this.UDPSocketInfos[positionID].nSERIAL || ((nPackSerial < this.UDPSocketInfos[positionID].nSERIAL) && (this.UDPSocketInfos[positionID].nSERIAL - nPackSerial) < 200))
                    {
                        this.m_bSAVEDBFlag = false;
                        if (ClsGlobal.isDevelop)
                        {
                            this.ShowThreadInfo(positionID + "数据重复序号" + nPackSerial);
                        }
                        if (ClsWIFIDataControl.WIFIPutMessage(this.listener, clientIP, clientPort, positionID, Command, nPackSerial, ref sendback, 0) != 0)
                            ShowThreadInfo(positionID + "发送回复数据失败");
                        return string.Empty;
                    }
                    else
                    {
                        this.UDPSocketInfos[positionID].nSERIAL = nPackSerial;
                    }
                    {
                        // Byte 7 holds the number of records and the records start at byte 8; a
                        // packet of 7 bytes or fewer yields zero records.
                        int pac = wifivalues.Length > 7 ? wifivalues[7] : 0;
                        int offset = 8;
                        // One ClsScanInfo is reused for every record in the packet, and
                        // AnalyseData2 overwrites its fields on each pass before insertdata
                        // receives it.
                        ClsScanInfo itemInfo = new ClsScanInfo();
                        byte[] data;
                        int datalen_so = 0;
                        byte itemData;
                        for (int i = 0; i < pac; i++)
                        {
                            // At least 8 bytes must remain, because the length calculation below
                            // reads bytes offset+3 to offset+7.
                            if (offset + 8 > wifivalues.Length)
                                break;
                            // For system "9800" the record length is 25, plus the byte at
                            // offset+3, plus the low six bits of each of the next four bytes.
                            // Shifting a byte left then right by 2 clears its top two bits. For
                            // example, 10, 0xC5, 3, 0 and 0x40 give 25+10+5+3+0+0 = 43. Every
                            // other system uses a fixed 23 bytes.
                            if (ClsGlobal.defaultSystemNo.Equals("9800"))
                            {
                                datalen_so = 25;
                                int k = offset + 3;
                                itemData = wifivalues[k];
                                datalen_so = datalen_so + itemData;
                                k++;

                                itemData = wifivalues[k];
                                itemData = (byte)(itemData << 2);
                                itemData = (byte)(itemData >> 2);
                                datalen_so = datalen_so + itemData;
                                k++;

                                itemData = wifivalues[k];
                                itemData = (byte)(itemData << 2);
                                itemData = (byte)(itemData >> 2);
                                datalen_so = datalen_so + itemData;
                                k++;

                                itemData = wifivalues[k];
                                itemData = (byte)(itemData << 2);
                                itemData = (byte)(itemData >> 2);
                                datalen_so = datalen_so + itemData;
                                k++;

                                itemData = wifivalues[k];
                                itemData = (byte)(itemData << 2);
                                itemData = (byte)(itemData >> 2);
                                datalen_so = datalen_so + itemData;
                                k++;
                            }
                            else
                            {
                                datalen_so = 23;
                            }

                            // Stops at the first record that would run past the end of the packet;
                            // earlier records in the packet are already stored.
                            if (offset + datalen_so > wifivalues.Length)
                                break;
                            // The record is copied two bytes in, leaving two leading zero bytes,
                            // and the parser is given that padded length.
                            data = new byte[datalen_so + 2];
                            Array.Copy(wifivalues, offset, data, 2, datalen_so);
                            itemInfo.nPort = "USB";
                            bool isExist = false;
                            if (ClsGlobal.defaultSystemNo.Equals("9800"))
                            {
                                // Each system uses its own parser. The Cls787RealTimeControl
                                // variant also fills cStock, cComrade and cOperator, and writes
                                // the remark into cRemark3 instead of cRemark2.
                                isExist = ClsRealTimeControl.AnalyseData2(data, datalen_so + 2, true, SendData,
                                        ref itemInfo.cBarcode, ref itemInfo.cBatch, ref itemInfo.cProductDate, ref itemInfo.cExpireDate, ref itemInfo.cSelfID, ref itemInfo.cBill, ref itemInfo.nAmount, ref itemInfo.nPrice,
                                        ref itemInfo.nOrginType, ref itemInfo.nChannel, ref itemInfo.nSerial, ref itemInfo.cOPTime, ref itemInfo.cMachineNo,
                                        ref itemInfo.nStartFlag, ref itemInfo.nEndFlag,
                                        ref itemInfo.cRemark2);
                            }
                            else
                            {
                                isExist = Control.STK.Cls787RealTimeControl.AnalyseData2(data, datalen_so + 2, true, SendData,
                                        ref itemInfo.cBarcode, ref itemInfo.cBatch, ref itemInfo.cProductDate, ref itemInfo.cExpireDate, ref itemInfo.cSelfID, ref itemInfo.cBill, ref itemInfo.cStock, ref itemInfo.cComrade, ref itemInfo.nAmount, ref itemInfo.nPrice,
                                        ref itemInfo.nOrginType, ref itemInfo.nChannel, ref itemInfo.nSerial, ref itemInfo.cOPTime, ref itemInfo.cMachineNo, ref itemInfo.cOperator,
                                        ref itemInfo.nStartFlag, ref itemInfo.nEndFlag,
                                        ref itemInfo.cRemark3);
                            }
                            itemInfo.dtReceive = System.DateTime.Now;
                            // Channel numbers above 99 are replaced by 1.
                            if (itemInfo.nChannel > 99)
                            {
                                itemInfo.nChannel = 1;
                            }
                            // A failed parse stops the loop only when isDevelop is set; otherwise
                            // the record is inserted anyway.
                            if ((!isExist) && ClsGlobal.isDevelop)
                            {
                                this.ShowThreadInfo(BRATENO.Properties.Resources.rsErrorLength);
                                break;
                            }

                            this.insertdata(itemInfo);
                            offset += datalen_so;
                        }
                        // Adds the count declared in byte 7, even when the loop stopped early.
                        this.UDPSocketInfos[positionID].insertcount += pac;
                        Freshdata(pac, this.UDPSocketInfos[positionID].insertcount, this.UDPSocketInfos[positionID].nSERIAL);
                        // The acknowledgement is sent only after the records are stored, and it
                        // carries no payload (length 0).
                        if (ClsWIFIDataControl.WIFIPutMessage(this.listener, clientIP, clientPort, positionID, Command, nPackSerial, ref sendback, 0) != 0)
                            ShowThreadInfo(positionID + "发送回复数据出错");
                        if (ClsGlobal.isDevelop)
                        {
                            ShowThreadInfo("发送:" + sendback.Length + " 内容:" + ClsBitDataControl.GetAsciiString(sendback, sendback.Length));
                        }
                    }
                    break;
                case 2:
                    // Uses the same duplicate rule as command 1, but here duplicates get no reply.
                    if (nPackSerial == this.UDPSocketInfos[positionID].nSERIAL || ((nPackSerial < this.UDPSocketInfos[positionID].nSERIAL) && (this.UDPSocketInfos[positionID].nSERIAL - nPackSerial) < 200))
                    {
                        this.m_bSAVEDBFlag = false;
                        if (ClsGlobal.isDevelop)
                        {
                            this.ShowThreadInfo(positionID + "数据重复序号" + nPackSerial);
                        }
                        return string.Empty;
                    }
                    else
                    {
                        this.UDPSocketInfos[positionID].nSERIAL = nPackSerial;
                    }

                    // Takes nDataLength-1 bytes starting at byte 9, decodes them with the
                    // inherited encoding, re-encodes them with Encoding.Default and sends them
                    // back. With nDataLength 5, bytes 9 to 12 are echoed.
                    string valueStr = encoding.GetString(wifivalues, 9, nDataLength - 1);

                    sendback2 = Encoding.Default.GetBytes(valueStr);
                    if (ClsWIFIDataControl.WIFIPutMessage(this.listener, clientIP, clientPort, positionID, Command, nPackSerial, ref sendback2, sendback2.Length) != 0)
                        ShowThreadInfo(positionID + "发送回复数据出错");
                    break;
                    
                // Commands 0x50 to 0x55 are accepted without any action or reply.
                case 0x50:
                    break;
                case 0x51:
                    break;
                case 0x52:
                    break;
                case 0x53:
                    break;
                case 0x54:
                    break;
                case 0x55:
                    break;
                // Command 0x60 is answered with an empty acknowledgement, and only failure is
                // logged.
                case 0x60:
                    //测试
                    if (ClsWIFIDataControl.WIFIPutMessage(this.listener, clientIP, clientPort, positionID, Command, nPackSerial, ref sendback, 0) != 0)
                        ShowThreadInfo(positionID + "测试出错");
                    break;
            }


            return string.Empty;
        }

        #endregion

    }
}
