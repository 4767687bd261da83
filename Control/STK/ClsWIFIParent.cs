/*
 * Takes scan records and log lines from worker threads and shows them in a ListView on the UI
 * thread, saving each scan through ClsScanDataControl. ShowThreadInfo, Freshdata and insertdata
 * share one pattern: off the UI thread they re-invoke themselves through Control.Invoke, and the
 * UI-thread pass does the work. listView2 must be set through setMessagebox first. UDPSocketInfos
 * holds 256 per-slot records that setData resets and CrearData releases. acceptfiletypes, left
 * null by the constructor, maps data-type indexes to file names. insertdata cleans a record, may
 * split a quantity off the barcode tail, remaps type codes for the WIFI system and appends one row
 * with the save outcome.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Threading;
using System.Net.Sockets;
using Control.STK;
using Entity;
using DBAccess.EAI;
using BRATENO.Properties;
using Entity.STK;

namespace Control.STK
{
    public class ClsWIFIParent
    {
        /// <summary>
        /// This is a struct, so slots in UDPSocketInfos must be changed through the array element,
        /// as setData does; editing a copy held in a local leaves the array unchanged.
        /// </summary>
        protected struct SocketInfo
        {
            public int nPACKCOUNT;
            public int nPACKSERIAL;
            public int nPACKREMAINER;
            public FileStream fs;
            public int nSERIAL;
            public int nREPEATCOUNT;
            public int insertcount;
            public byte[] SendData;
            public byte[] QueryDatas;

            public byte packageType; //数据类型
            public int packageindex; //数据包序号
            public int returnlen; //返回数据长度
            public int querylen; //需传出数据长度
            public byte[] wifivalues;
        }
        
        public string[][] sendfiletypes;
        public string[][] acceptfiletypes;
        protected UdpClient z;
        /// <summary>
        /// Static, so one flag is shared by every instance.
        /// </summary>
        public static bool threadrunflag = false;
        protected string select_branch_no;
        protected SocketInfo[] UDPSocketInfos;
        protected bool m_bSAVEDBFlag;
        protected bool m_Process_Flag = false;
        ClsDataControl objdataControl = new ClsDataControl();
        protected ClsScanDataControl objOPJointControl = new ClsScanDataControl();
        protected ListView listView2=null;
        protected byte[] SendData = new byte[10];
        protected System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        public ClsWIFIParent()
        {
            // One slot per possible byte value, 0 to 255; each slot starts zeroed, with null
            // references.
            UDPSocketInfos = new SocketInfo[256];
            m_bSAVEDBFlag = false;
        }
        public string getSaveFileName(int datatype)
        {
            // Without a table every type maps to "TESTDATA.DBF"; with one, an out-of-range
            // datatype throws IndexOutOfRangeException.
            if (acceptfiletypes == null)
                return "TESTDATA.DBF";
            return acceptfiletypes[datatype][0];
        }
        public int getSavedatatype(string FileName)
        {
            if (acceptfiletypes == null)
                return -1;
            // Row 0 is skipped, and the first row whose name occurs anywhere in the upper-cased
            // file name wins, e.g. "goods.dbf" matches a row named "GOODS"; table names must be
            // upper case, since only FileName is converted.
            for (int i = 1; i < acceptfiletypes.GetLength(0); i++)
            {
                if (FileName.ToUpper().IndexOf(acceptfiletypes[i][0]) >= 0)
                {
                    return i;
                }
            }
            return -1;
        }
        public virtual void setMessagebox(ListView lv)
        {
            listView2 = lv;
        }

        public void setData(string branch_no)
        {
            select_branch_no = branch_no;
            // Resets insertcount in every slot by indexing the array directly, because SocketInfo
            // is a value type.
            for (int i = 0; i < UDPSocketInfos.Length; i++)
            {
                UDPSocketInfos[i].insertcount = 0;
            }
        }
        protected void CrearData()
        {
            for (int i = 0; i < UDPSocketInfos.Length; ++i)
            {
                // Closes each open FileStream and nulls the reference, so a second call finds
                // nothing to close.
                if (UDPSocketInfos[i].fs != null)
                {
                    UDPSocketInfos[i].fs.Close();
                    UDPSocketInfos[i].fs = null;
                }
            }
        }
        protected delegate bool ShowThreadInfoCallback(string info);
        public bool ShowThreadInfo(string info)
        {
            // Returns false while no list is set, so callers can log before setMessagebox is
            // called.
            if (listView2 == null)
                return false;
            try
            {
                // From a worker thread the call is re-sent to the UI thread through Invoke, which
                // blocks until the UI pass has added the row.
                if (this.listView2.InvokeRequired)
                {
                    ShowThreadInfoCallback d = new ShowThreadInfoCallback(ShowThreadInfo);

                    this.listView2.Invoke(d, new object[] { info });
                }
                else
                {
                    int Rowcount = this.listView2.Items.Count;
                    // Column 0 holds the running row number, column 3 the text and column 8 the
                    // time with four fractional digits.
                    ListViewItem lviNew = new ListViewItem(new string[] { Rowcount.ToString(), 
                        string.Empty, string.Empty, info, string.Empty, 
                        string.Empty, string.Empty, string.Empty,DateTime.Now.ToString("HH:mm:ss.ffff") });
                    this.listView2.Items.Add(lviNew);
                    // DoEvents lets the list repaint, and the 10 ms sleep makes each message cost
                    // at least that long on the UI thread.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as one from a disposed list, is swallowed and reported as
                // false.
                return false;
            }
            return true;
        }
        protected delegate bool ShowFreshCallback(int count,int totalcount, int nPackSerial);
        protected bool Freshdata(int count, int totalcount, int nPackSerial)
        {
            try
            {
                // When listView2 is null this access throws, and the catch returns false.
                if (this.listView2.InvokeRequired)
                {
                    ShowFreshCallback d = new ShowFreshCallback(Freshdata);
                    this.listView2.Invoke(d, new object[] { count, totalcount, nPackSerial });
                }
                else
                {
                    int Rowcount = this.listView2.Items.Count;
                    ListViewItem lviNew=null;
                    // Columns 3, 5 and 6 hold count, total and packet serial, and column 8 the
                    // time; the new row is then scrolled into view and selected.
                    lviNew = new ListViewItem(new string[] { Rowcount.ToString(),
                        string.Empty, string.Empty, count.ToString(), 
                        string.Empty, totalcount.ToString(),nPackSerial.ToString(), string.Empty, 
                        DateTime.Now.ToString("HH:mm:ss.ffff"),string.Empty});
                    this.listView2.Items.Add(lviNew);
                    this.listView2.Items[this.listView2.Items.Count - 1].EnsureVisible();
                    this.listView2.Items[this.listView2.Items.Count - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        protected delegate bool ShowCallback(ClsScanInfo Aobj);
        /// <summary>
        /// Returns true also when the save failed, since that outcome is shown in the row's status
        /// column instead.
        /// </summary>
        protected virtual bool insertdata(ClsScanInfo Aobj)
        {
            try
            {
                // The Invoke result is discarded, so a worker-thread caller gets true even when
                // the UI pass rejected the record.
                if (this.listView2.InvokeRequired)
                {
                    object[] vals = new object[] { Aobj };
                    ShowCallback d = new ShowCallback(insertdata);
                    this.listView2.Invoke(d, vals);
                }
                else
                {

                    // Types outside 0 to 10 are dropped with false in normal mode; in develop mode
                    // they are logged and still processed.
                    if (Aobj.nOrginType < 0 || Aobj.nOrginType > 10)
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            ShowThreadInfo(Resources.rsIncompleteInfo + Aobj.cBarcode);
                        }
                        else
                        {
                            return false;
                        }
                    }
                        // The quantity split applies only when the amount is exactly 1 and the
                        // barcode, stripped of CR and NUL, is longer than defaultNumber: with
                        // defaultNumber 3, "6901234567890012" becomes barcode "6901234567890" and
                        // amount 12.
                        if (Aobj.nAmount == 1.00 && ClsGlobal.defaultNumber > 0 && Aobj.cBarcode.Replace("\r", "").Replace("\0", "").Length>ClsGlobal.defaultNumber)
                        {
                            string coutln=  Aobj.cBarcode.Replace("\r", "").Replace("\0", "");
                            string cBarcode1=coutln.Substring(0,coutln.Length-ClsGlobal.defaultNumber);
                            string cAmount = coutln.Substring(coutln.Length - ClsGlobal.defaultNumber, ClsGlobal.defaultNumber);
                            // If the tail is not a valid short, the amount stays 1 and the barcode
                            // keeps its original text, because cBarcode is assigned only after a
                            // successful parse.
                            try
                            {
                                 Aobj.nAmount = short.Parse(cAmount);
                                 Aobj.cBarcode = cBarcode1;
                            }
                            catch 
                            {
                                Aobj.nAmount = 1.00;
                            }
                        }
                        // The remark is captured before cleaning, for the develop-mode status
                        // text.
                        string cRemark1 = Aobj.cRemark1;
                        if (Aobj.cBarcode != null)
                        {
                            // Strips NUL padding from each text field that is set; null fields
                            // stay null.
                            Aobj.cBarcode = Aobj.cBarcode.Replace("\0", "");
                        }
                        if (Aobj.cBatch != null)
                        {
                            Aobj.cBatch = Aobj.cBatch.Replace("\0", "");
                        }
                        if (Aobj.cSelfID != null)
                        {
                            Aobj.cSelfID = Aobj.cSelfID.Replace("\0", "");
                        }
                        if (Aobj.cProductDate != null)
                        {
                            Aobj.cProductDate = Aobj.cProductDate.Replace("\0", "");
                        }
                        if (Aobj.cExpireDate != null)
                        {
                            Aobj.cExpireDate = Aobj.cExpireDate.Replace("\0", "");
                        }
                        if (Aobj.cMachineNo != null)
                        {
                            Aobj.cMachineNo = Aobj.cMachineNo.Replace("\0", "");
                        }
                        if (Aobj.cBill!= null)
                        {
                            Aobj.cBill = Aobj.cBill.Replace("\0", "");
                        }
                        // The machine number is re-encoded and cut to at most 40 bytes of
                        // Encoding.Default.
                        if (Aobj.cMachineNo != null && Aobj.cMachineNo.Length > 0)
                        {
                            byte[] aa = System.Text.Encoding.Default.GetBytes(Aobj.cMachineNo);
                            if (aa[0] >= 32 || aa[0] <= 127)
                            {
                                Aobj.cMachineNo = System.Text.Encoding.Default.GetString(aa, 0, Math.Min(40, aa.Length));
                            }
                            else
                            {
                                Aobj.cMachineNo = string.Empty;
                            }
                        }
                        
                        // Remaps device codes only for the WIFI system: 0 becomes 3, 1 becomes 0,
                        // 3 becomes 1, and 2 and all others stay; this runs after the 0 to 10
                        // range check, so that check sees the raw code.
                        if ((DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("WIFI")))
                        {
                            switch (Aobj.nOrginType)
                            {
                                case 0:
                                    Aobj.nOrginType = 3;//ACK
                                    break;
                                case 1:
                                    Aobj.nOrginType = 0;//扫描数据
                                    break;
                                case 2:
                                    Aobj.nOrginType = 2;//LOGIN
                                    break;
                                case 3:
                                    Aobj.nOrginType = 1;//项目
                                    break;
                                default:
                                    break;
                            }
                        }

                        string prtinfo = string.Empty;
                        bool bSolution = false;
                        int nSolution = -1;
                        // bUseFlag stays N until a save call reports success.
                        Aobj.bUseFlag = "N";
                        // With database insertion on, the record goes to the scan table and then
                        // to the database; results other than 0 and 2 change neither the flag nor
                        // the text, so the last call returning 0 or 2 decides bSolution.
                        if (ClsGlobal.isInsertDB)
                        {
                            nSolution = objOPJointControl.insertScanInfo(Aobj);
                            switch (nSolution)
                            {
                                case 0:
                                    prtinfo += "保存到临时表 ";
                                    bSolution = true;
                                    break;
                                case 2:
                                    prtinfo += "保存到临时表失败　";
                                    bSolution = false;
                                    break;
                            }
                            nSolution = objOPJointControl.insertDB(Aobj);
                            switch (nSolution)
                            {
                                case 0:
                                    prtinfo += BRATENO.Properties.CommResource.rsSaveDBSuccess;
                                    bSolution = true;
                                    break;
                                case 2:
                                    prtinfo += BRATENO.Properties.CommResource.rsSaveDBFail;
                                    bSolution = false;
                                    break;
                            }
                        }
                        else
                        {
                            // Otherwise only the local scan table is written.
                            nSolution = objOPJointControl.insertScanInfo(Aobj);
                            switch (nSolution)
                            {
                                case 0:
                                    prtinfo += "保存到本地 ";
                                    bSolution = true;
                                    break;
                                case 2:
                                    prtinfo += "保存到本地失败　";
                                    bSolution = false;
                                    break;
                            }
                        }
                        if (bSolution)
                        {
                            Aobj.bUseFlag = "Y";
                        }
                        else
                        {
                            Aobj.bUseFlag = "N";
                        }
                        // An empty status means no save call returned 0 or 2.
                        if (prtinfo.Length == 0)
                        {
                            prtinfo = BRATENO.Properties.Resources.rsNoProcess;
                        }
                        // Develop mode replaces the save text with the timestamp, a comma and the
                        // original remark; normal mode puts the timestamp in front of the save
                        // text.
                        if (DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            prtinfo = Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff") + ","+cRemark1;
                        }
                        else
                        {
                            prtinfo = Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff") + prtinfo;
                        }
                        int Rowcount = this.listView2.Items.Count;
                        ListViewItem lviNew = null;
                        // Ten columns: row number, type, self id, barcode, batch, amount, price,
                        // status, bill and channel.
                        lviNew = new ListViewItem(new string[] { Rowcount.ToString(), Aobj.nType,
                        Aobj.cSelfID, Aobj.cBarcode, Aobj.cBatch, Aobj.nAmount.ToString(), Aobj.nPrice.ToString(),
                        prtinfo,Aobj.cBill,Aobj.nChannel.ToString() });
                        this.listView2.Items.Add(lviNew);



                        if (DBAccess.EAI.ClsGlobal.isDevelop)
                        {
                            // Develop mode also writes a colon-separated trace of the same fields.
                            Boundary.BRATANIA.ClsFormInfo.LogInfo(Aobj.nType + ":" + Aobj.cBill + ":" + Aobj.cSelfID + ":" + Aobj.cBarcode + ":" + Aobj.nAmount.ToString() + ":" + Aobj.nPrice.ToString()
                                + ":" + Aobj.nChannel.ToString() + ":" + prtinfo);
                        }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one inside the save calls, is shown through ShowSaveFail
                // and reported as false.
                Boundary.BRATANIA.ClsFormInfo.ShowSaveFail(null, ex);
                return false;
            }
            return true;
        }
    }
}
