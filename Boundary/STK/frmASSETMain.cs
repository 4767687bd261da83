/*
 * Runs the main window of a desktop tool that talks to scanning devices over a serial port and a
 * USB download interface. Bytes from serialPort_DataReceived, or polled by the USB upload loop in
 * tsmiUpUSBData_Click, go to receivedata. receivedata classifies each packet, drops repeats using
 * the per-channel psLastSerial table, answers query packets with cached or paged replies, and
 * passes scan records to insertdata. insertdata runs on the UI thread: it cleans the record, saves
 * it to the database and/or local store, can retype it as keystrokes, and logs a row in listView2.
 * Menu handlers build goods or vendor files and push them to the device, import spreadsheets,
 * switch the UI language and open query and setup dialogs.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.IO.Ports;
using System.Data;
using System.IO;
using System.Timers;
using System.Reflection;
using System.Drawing;
using System.Text;

using Boundary.BRATANIA;
using Control.STK;
using Entity.STK;
using DBAccess.EAI;

using BRATENO.Properties;


namespace Boundary.STK
{
    public partial class frmASSETMain : Form
    {
        /// <summary>
        /// Kept so that a second About click first closes any instance still open, then shows a new
        /// modal one. pFrmParameter, pfrmQuery and pfrmGoodsQuery2 follow the same pattern.
        /// </summary>
        AboutUS pAboutWMS = null;

        FrmParameterCYTATRO pFrmParameter = null;

        frmASSETQuery pfrmQuery = null;

        frmGoodsQuery2 pfrmGoodsQuery2 = null;
        

        #region 常量

        /// <summary>
        /// 最大读取字节
        /// </summary>
        private const int ReadLength = 1024;

        /// <summary>
        /// USB每包数据长度
        /// </summary>
        private const int USBDATALength =52;

        /// <summary>
        /// 数据开始
        /// </summary>
        private int m_nStartFlag;

        /// <summary>
        /// 数据结束
        /// </summary>
        private int m_nEndFlag;

        /// <summary>
        /// 言载状态标志
        /// </summary>
        private bool threadrunflag = false;

        /// <summary>
        /// Created once in frmMain_Load, bound to this form, and reused afterwards.
        /// </summary>
        ClsFormProcess2 pClsFormProcess = null;
        #endregion

        /// <summary>
        /// 0 after a zh-cn culture or tsmiZHS_Click, 1 after English is chosen. ApplyResource uses
        /// it to pick the window title.
        /// </summary>
        private int languagetype = 0;
        /// <summary>
        /// Set to 2 when a USB upload starts in tsmiUpUSBData_Click.
        /// </summary>
        private int receivetype;

        /// <summary>
        /// Counts records that insertdata marked with bUseFlag N. It is reset to 0 and shown in the
        /// status bar around each USB upload.
        /// </summary>
        private int errorinsertcount;
        /// <summary>
        /// Checked by AttemptConnection: while it is false, every call asks the download interface
        /// to connect again.
        /// </summary>
        private bool hasConnected;
        
        /// <summary>
        /// Per-device state, one entry per channel or PosID, used to spot repeated packets and to
        /// keep the last reply for resending. nLaseSerial and sOPTime identify the last scan
        /// record. nLaseQuerySerial, SendData and returnlen hold the last query reply. QueryDatas,
        /// querylen and packageType drive paged replies.
        /// </summary>
        struct sLastSerial
        {
            public byte cPosID;
            public int nLaseSerial;
            public string sOPTime;
            public int nLaseQuerySerial;
            /// <summary>
            /// Reply buffer of 128 bytes, allocated on the first query for the slot and reused
            /// afterwards. Only the first returnlen bytes are valid.
            /// </summary>
            public byte[] SendData;
            /// <summary>
            /// Payload that is split into USBDATALength-byte pages for multi-package replies;
            /// querylen is its valid length.
            /// </summary>
            public byte[] QueryDatas;
            public byte packageType;
            public int returnlen;
            public int querylen;
            public DataTable dtData;
            public int recordcount;
            public int recordno;
        }

        /// <summary>
        /// 100 slots indexed by channel or PosID 0 to 99. receivedata sends any out-of-range ID to
        /// slot 1 before indexing, so all such IDs share that slot.
        /// </summary>
        private sLastSerial[] psLastSerial=new sLastSerial[100];

        /// <summary>
        /// Parses scan packets and builds the goods download files. It is used from both the serial
        /// event thread and the UI thread.
        /// </summary>
        ClsASSETRealTimeControl objRealTimeControl = new ClsASSETRealTimeControl();

        /// <summary>
        /// Only builds the designer controls; all runtime setup waits for frmMain_Load.
        /// </summary>
        public frmASSETMain()
        {
            InitializeComponent();

        }

        // 程序集商标属性
        public string AssemblyTrademark
        {
            // Returns the trademark from the executing assembly's AssemblyTrademarkAttribute, or
            // an empty string when the attribute is absent. ApplyResource uses it as the window
            // title in English mode.
            get
            {
                object[] obj = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTrademarkAttribute), false);
                if (obj.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyTrademarkAttribute)obj[0]).Trademark;
            }
        }

        public string AssemblyTitle
        {
            // Prefers a non-empty AssemblyTitleAttribute. Otherwise it falls back to the
            // assembly's file name without extension, taken from CodeBase; for example, a CodeBase
            // ending in Tool.exe gives Tool.
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];

                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }

                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// Reloads parameters, then sets which menus show for the current configuration. It is
        /// called on load, on Shown and after settings are saved. It always resets
        /// ClsGlobal.isInsertDB to false, so the database insert in insertdata stays off unless
        /// something sets it true after this runs.
        /// </summary>
        private void setShowMenu()
        {
            tsmiLanguage.Visible = false;

            tsbtnDownload.Visible = true;
            tsBtnQuery.Visible = true;
            tsbtnReceiveUSB.Visible = true;

            tsmiGoodsQuery.Visible = false;
            tsmiUpUSBData.Visible = false;
            tsmiDownloadBill.Visible = false;
            tsmiDownloadPDS.Visible = false;
            // Freshvalues and FreshGlobalValues run before the visibility checks below, which read
            // ClsGlobal values.
            ClsParameterControl.Freshvalues();
            ClsParameterControl.FreshGlobalValues();
            ClsGlobal.isInsertDB = false;
            // Exactly one of the two download entries is visible: the database variant when
            // isInsertSoftwareDB is on, the local-file variant otherwise.
            tsmiDownloadDB.Visible = ClsGlobal.isInsertSoftwareDB;
            tsmiDownloadLocal.Visible = !ClsGlobal.isInsertSoftwareDB;
            tsmiDownloadLocalVender.Visible = false;
            // The vendor download entry appears only for one specific defaultCustomer value.
            if (ClsGlobal.defaultCustomer.Equals("ASSET5"))
            {
                tsmiDownloadLocalVender.Visible = true;
            }
        }

        /// <summary>
        /// Startup runs in this order: fill global settings from resources, create the form helper
        /// and skin, reset the per-channel table, pick the language, build menus, put the buttons
        /// in idle state, and create the temporary OLE data connection. setShowMenu depends on the
        /// customer value assigned at the top.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            ClsGlobal.defaultSystemNo = ImgResources.rsSystemNo;
            ClsGlobal.defaultCustomer = ImgResources.rsSystemCustomer;
            ClsGlobal.appicon=ImgResources.form_Icon;
            notifyIcon1.Icon = ClsGlobal.appicon;
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this,true);
            }
            skinEngine1.SkinFile = ClsGlobal.defaultSkinName;

            // Every slot starts with serials of -1 and package type 0xFF, so the first packet from
            // a channel does not match a stored serial and is not treated as a repeat.
            for (int i = 0; i < 100; i++)
            {
                psLastSerial[i].cPosID = (byte)i;
                psLastSerial[i].nLaseSerial = -1;
                psLastSerial[i].nLaseQuerySerial = -1;
                psLastSerial[i].returnlen = 0;
                psLastSerial[i].querylen = 0;
                psLastSerial[i].packageType = 0xff;
                psLastSerial[i].recordcount = 0;
                psLastSerial[i].recordno = -1;
            }
            listView2.Items.Clear();
            
            // Any culture name containing zh-cn keeps the invariant resources and shows Help;
            // every other culture switches to English resources.
            if (Thread.CurrentThread.CurrentCulture.Name.ToLower().IndexOf("zh-cn") >= 0)
            {
                languagetype = 0;
                helpToolStripMenuItem.Visible = true;
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("");
                ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("");
            }
            else
            {
                languagetype = 1;
                helpToolStripMenuItem.Visible = false;
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
                ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("en");
            }

            // Lookups through Resources follow this culture from here on.
            BRATENO.Properties.Resources.Culture = ClsGlobal.AppCultureInfo;

            if (languagetype == 0)
            {
                this.Text = this.AssemblyTitle;
            }
            else
            {
                // Calling the English handler with null arguments reapplies all control texts and
                // sets the trademark as the title.
                this.tsmiEnglish_Click(null, null);
            }

            setShowMenu();

            setStateMode(false);

            ClsGlobal.objTempDataConnect = new ClsOleDataHepler();
        }

        /// <summary>
        /// 窗口最小化时，显示Ballon标识
        /// </summary>
        private void MinimizeForm()
        {
            // Hides the window and leaves only the tray icon; notifyIcon1_DoubleClick brings the
            // window back.
            Hide();
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.ShowBalloonTip(30);
        }

        /// <summary>
        /// Routes through tsbtnExit_Click, so the close confirmation in frmMain_FormClosing still
        /// applies.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tsbtnExit_Click(sender, e);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pAboutWMS != null && !pAboutWMS.IsDisposed)
            {
                pAboutWMS.Close();
                pAboutWMS = null;
            }

            pAboutWMS = new AboutUS();
            pAboutWMS.ShowDialog();
        }
        
        private void openconnect()
        {
            // Runs only when data goes to a software database whose name does not start with WEB.
            // The shared ClsGlobal.objDataConnect is created once, but OpenConnection is called on
            // every call, so callers invoke this before each database-bound action.
            if (ClsGlobal.isInsertSoftwareDB && !ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB"))
            {
                if (ClsGlobal.objDataConnect == null)
                {
                    this.toolStripStatusLabel3.Text = Resources.rsConnectDB;//"正在建立连接数据库";
                    ClsGlobal.objDataConnect = new ClsDataConnect();

                    if (ClsGlobal.objDataConnect == null)
                    {
                        this.toolStripStatusLabel3.Text = "";
                        ShowInfo(Resources.rsConnectDBFail);//"系统连接数据库失败！");
                        return;
                    }
                    else
                    {
                        this.toolStripStatusLabel3.Text = Resources.rsConnectDBSuccess;//"连接数据库成功";
                    }
                }
                ClsGlobal.objDataConnect.OpenConnection();
            }
        }
        /// <summary>
        /// 设置运行状态
        /// </summary>
        /// <param name="isOn"></param>
        private void setStateMode(bool isOn)
        {
            // isOn true locks the download, setup, query, exit and receive buttons while a USB
            // upload loop runs; false restores them. The tray Accept item follows the receive
            // button, and the tray Exit item is hidden while running.
            tsbtnDownload.Enabled = !isOn;
            tsbtnSystemSetup.Enabled = !isOn;
            tsBtnQuery.Enabled = !isOn;
            tsbtnExit.Enabled = !isOn;
            tsbtnReceiveUSB.Enabled = !isOn;


            tsmiShow.Visible = true;
            tsmiAccept.Visible = this.tsbtnReceiveUSB.Enabled;
            tsmiExit.Visible=!isOn;

            toolStripProgressBar1.Visible = false;
            if (!isOn)
            {
                toolStripStatusLabel3.Text = "ready";
            }
            else
            {
                toolStripStatusLabel3.Text = "start...";
            }
        }

        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tsbtnClear_Click(object sender, EventArgs e)
        {
            // Removes all rows, so the index in the first column restarts at 0, since every helper
            // numbers rows by the current item count.
            listView2.Items.Clear();
        }

        private SerialPort serialPort1;

        /// <summary>
        /// Lets outside code supply the SerialPort. InitializeSerialPort and
        /// serialPort_DataReceived use serialPort1 and expect it to be assigned first.
        /// </summary>
        public SerialPort SerialPort
        {
            get { return serialPort1; }
            set { serialPort1 = value; }
        }

        /// <summary>
        /// 采用RS232串行口通讯
        /// </summary>
        private void InitializeSerialPort()
        {
            // Framing is fixed at 8 data bits, no parity and one stop bit, with no handshaking and
            // DTR and RTS off. Only the port name and baud rate come from settings.
            serialPort1.DataBits = 8;
            serialPort1.DiscardNull = false;//抛弃NULL字节
            serialPort1.DtrEnable = false;
            serialPort1.Handshake = Handshake.None;//None、 XOnXOff（软件握手）、RequestToSend（硬件握手）、 RequestToSendXOnXOff
            serialPort1.Parity = Parity.None;//检验方式 Even、Mark、None、Odd、Space
            // ParityReplace only takes effect when a parity error is detected, which cannot happen
            // with Parity.None.
            serialPort1.ParityReplace = Convert.ToByte("63");
            serialPort1.RtsEnable = false;
            serialPort1.StopBits = StopBits.One;

            // SerialPort throws when PortName is set on an open port, so this configuration has to
            // run before the port is opened.
            if (serialPort1.PortName != ClsGlobal.defaultComPort)
            {
                serialPort1.PortName = ClsGlobal.defaultComPort;
            }
            serialPort1.BaudRate = ClsGlobal.defaultBaudRate;
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listView2.Items.Clear();
        }

        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender,e);
        }

        private void clearAllToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }

        private void clearAllToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }
        /// <summary>
        /// 接收串行得数据入口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on a SerialPort worker thread, not the UI thread. A closed port ends the
            // handler quietly.
            try
            {
                if (!serialPort1.IsOpen)
                {
                    return;
                }
            }
            catch (Exception exCloseonError)
            {
                CloseonError(exCloseonError);
            }
            byte[] data;
            int nBytesCount=ReadLength;
            data = new byte[ReadLength];
            // Waits until the buffered input stops growing. It samples BytesToRead, sleeps 10 ms
            // and compares again, so a packet arriving in pieces is read as one block. Example:
            // counts of 20 and then 36 loop again, while 36 and then 36 stop with nBytesCount 36.
            while (true)
            {
                try
                {
                    nBytesCount = serialPort1.BytesToRead;
                    Thread.Sleep(10);
                    if (nBytesCount == serialPort1.BytesToRead)
                    {
                        break;
                    }
                }
                catch (Exception exClose)
                {
                    CloseonError(exClose);
                    return;
                }
            }

            try
            {
                // A backlog of ReadLength (1024) bytes or more is not parsed. The first 1024 bytes
                // go into data, the rest is drained into dataBackup in steps of up to 1024 bytes,
                // and everything is dropped, with a log line in development mode. Example: 1500
                // buffered bytes give a 1024-byte read, then a 476-byte read, and nothing reaches
                // receivedata.
                if (nBytesCount >= ReadLength)
                {
                    int lenData = nBytesCount;
                    nBytesCount = serialPort1.Read(data, 0, ReadLength);
                    lenData -= nBytesCount;
                    byte[] dataBackup = new byte[ReadLength];
                    while (lenData > 0)
                    {
                        if (lenData > ReadLength)
                        {
                            serialPort1.Read(dataBackup, 0, ReadLength);
                            lenData -= ReadLength;
                        }
                        else
                        {
                            serialPort1.Read(dataBackup, 0, lenData);
                            lenData = 0;
                        }
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("丢弃:" + nBytesCount + ";" + ClsBitDataControl.GetAsciiString(data, nBytesCount));
                    }
                    return;
                }
                else
                {
                    // Normal case: reads the settled byte count. Read returns how many bytes it
                    // actually took, and only that count is parsed.
                    nBytesCount = serialPort1.Read(data, 0, nBytesCount);
                }
            }
            catch (Exception exClose)
            {
                CloseonError(exClose);
                return;
            }

            
            // Still on the serial thread here; receivedata reaches the UI only through the
            // Invoke-aware Show and insert helpers.
            receivedata(data,nBytesCount);
        }
        /// <summary>
        /// 对原始数据进行分类与分析数据
        /// </summary>
        /// <param name="data"></param>
        private void receivedata(byte[] data,int nBytesCount)
        {
            // Classifies the packet with ClsRealTimeControl.CheckData and dispatches on the
            // returned type byte. It is called from the serial event thread and from the USB
            // polling loop on the UI thread, so all UI output goes through helpers that marshal
            // when needed.
            if (ClsGlobal.isDevelop)
            {
                ShowTestInfo("收到数据:" + nBytesCount + ";" + ClsBitDataControl.GetAsciiString(data, nBytesCount));
            }
            int nType = ClsRealTimeControl.CheckData(data, nBytesCount);
            bool exitFlag = true;
            // The first pass filters control results and returns for each of them: 0 counts an end
            // marker, 0xFF counts a start marker, 0xFE is a failed check, and 0x01, 0x03 and 0x04
            // are ignored. 0x02 and every other value continue to the command checks below.
            switch ((byte)nType)
            {
                case 0://数据结束 1 
                    m_nEndFlag++;
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("SHTP_CLOSE:" + m_nEndFlag);
                    }
                    break;
                case 0xFE:
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("验证失败");
                    }
                    break;
                case 0x02:
                    exitFlag = false;
                    break;
                case 0x01:
                    break;
                case 0x03:
                    break;
                case 0x04:
                    break;
                default:
                    if ((byte)nType == 0xFF)//数据开始 5
                    {
                        m_nStartFlag++;
                    }
                    else
                    {
                        exitFlag = false;
                    }
                    break;
            }
            if (exitFlag)
            {
                return;
            }

            int nPos = 0;
            int nCount = 0;
            byte cmdType = 0;
            cmdType = (byte)nType;
            // Flipping bit 0x40 maps the type to a command: 0x41 gives 0x01 (scan record) and 0x42
            // gives 0x02 (query). A type without that bit, such as 0x83, becomes 0xC3, hits
            // default and goes on to the 0x80 check.
            cmdType = (byte)(cmdType ^ 0x40);
            exitFlag = true;

            string szBarcode=string.Empty;
            string szOrdercode=string.Empty;
            string szDesID=string.Empty;
            string szSourceLOT=string.Empty;
            string szObjLOT=string.Empty;
            string szBatch=string.Empty;
            byte srcWH=0;
            int macPort = 0;

            switch (cmdType)
            {
                case 0x01: //数据采集
                    // For a scan record from the serial port, AnalyseData fills the record and a
                    // 4-byte acknowledgement. The acknowledgement is written back before any
                    // duplicate or length check, so the device is answered even when the record is
                    // then dropped.
                    byte[] sndData=new byte[4];
                    ClsScanInfo tmpScanData = new ClsScanInfo();
                    tmpScanData.nPort = ClsGlobal.defaultComPort;
                    bool flag = false;
                    flag = objRealTimeControl.AnalyseData(data, nBytesCount, false, sndData, ref tmpScanData.cBarcode, ref tmpScanData.cSelfID,ref tmpScanData.cBill,  ref tmpScanData.nAmount, ref tmpScanData.nOrginType, ref tmpScanData.nChannel, ref tmpScanData.nSerial, ref tmpScanData.cOPTime);
                    try {
                        serialPort1.Write(sndData,0,4);
                    } catch (Exception closeEx) {
			            CloseonError(closeEx);
		            }

                    // Channels outside 0 to 99 are counted against slot 1, so the psLastSerial
                    // index stays in range.
                    if (tmpScanData.nChannel < 0 || tmpScanData.nChannel > 99)
                    {
                        tmpScanData.nChannel = 1;
                    }

                    tmpScanData.dtReceive = DateTime.Now;
                    // A record with the same serial and operation time as the last one on its
                    // channel is a resend. Normal mode drops it; development mode logs it and
                    // still stores it.
                    if (psLastSerial[tmpScanData.nChannel].nLaseSerial == (int)tmpScanData.nSerial && psLastSerial[tmpScanData.nChannel].sOPTime==tmpScanData.cOPTime)
                    {
                        if (!ClsGlobal.isDevelop)
                        {
                            break;
                        }
                        ShowRepeatInfo((int)tmpScanData.nSerial);
                    }
                    // Stored before the length check, so a later resend of a bad packet is also
                    // treated as a repeat.
                    psLastSerial[tmpScanData.nChannel].nLaseSerial = (int)tmpScanData.nSerial;
                    psLastSerial[tmpScanData.nChannel].sOPTime = tmpScanData.cOPTime;

                    // A failed parse is rejected only in development mode; otherwise the record is
                    // still passed to insertdata.
                    if (!flag && ClsGlobal.isDevelop)
                    {
                        ShowTestInfo(Resources.rsErrorLength);
                        break;
                    }
                    insertdata(tmpScanData);
                    break;

                //查询
                case 0x02:
                    byte packageType = 0;
                    UInt32 curSerial = 0;
                    int recvPackageType = 0;

                    int PosID = 0;
                    string gszBarcode = string.Empty;
                    string gszSelfID = string.Empty;
                    string tCode = string.Empty;
                    int returnlen = 0;
                    int lenData = 0;

                    string szLOCCODE = string.Empty;
                    string szWHID = string.Empty;
                    string szLOCID = string.Empty;

                    int recordcount = 0;
                    packageType = 0;
                    curSerial = 0;

                    sndData = new byte[4];
                    // AnalyseQueryData3 parses the query, writes the base reply into sndData and
                    // returns its length. PosID picks the device slot, macPort selects the reply
                    // branch below, recvPackageType is the package byte the device sent, and
                    // recordcount controls a flag bit in the header.
                    returnlen = ClsRealTimeControl.AnalyseQueryData3(data, nBytesCount, sndData, ref gszBarcode, ref gszSelfID, ref tCode, ref macPort, ref recvPackageType, ref PosID, ref curSerial, ref szLOCCODE, ref szWHID,  ref szLOCID, ref recordcount);

                    if (PosID < 0 || PosID > 99)
                    {
                        PosID = 1;
                    }

                    // A negative length, or one longer than the 4-byte sndData, gives no usable
                    // reply, so the packet is ignored without an answer.
                    if (returnlen < 0 || returnlen > sndData.Length)
                    {
                        break;
                    }
                    
                    packageType = (byte)recvPackageType;


                    
                    // When the serial matches the last answered query on this PosID, the cached
                    // reply is resent unchanged instead of being rebuilt. Kinds 17 to 20 and 24
                    // are excluded, because for them a repeated serial asks for the next page of a
                    // multi-package reply.
                    if (psLastSerial[PosID].nLaseQuerySerial == (int)curSerial && psLastSerial[PosID].SendData != null && macPort!=17 && macPort!=18 && macPort!=19 && macPort!=20&&  macPort!=24)
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            ShowRepeatInfo((int)curSerial);
                            ShowTestInfo("发送保留数据:" + psLastSerial[PosID].returnlen + ";" + ClsBitDataControl.GetAsciiString(psLastSerial[PosID].SendData, psLastSerial[PosID].returnlen));
                        }
                        try {
                            serialPort1.Write(psLastSerial[PosID].SendData, 0, psLastSerial[PosID].returnlen);
                        } catch (Exception closeEx) {
                            CloseonError(closeEx);
                        }
                        break;
                    }

                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("包标识:"+packageType);
                        ShowTestInfo("序列号:" + curSerial);
                    }

                    // The base reply is copied into the slot before the reply kind is checked.
                    // Branches that return early therefore still leave the new base bytes cached.
                    if (psLastSerial[PosID].SendData == null)
                    {
                        psLastSerial[PosID].SendData = new byte[128];
                    }
                    

                    for (int i = 0; i < returnlen; i++)
                    {
                        psLastSerial[PosID].SendData[i] = sndData[i];
                    }
                    psLastSerial[PosID].returnlen = returnlen;

                    // macPort decides how the reply is completed. 16 appends goods information and
                    // sends. 17 to 20 and 24 add a three-byte header and one page of QueryDatas. 1
                    // to 4 send the base reply. 21 to 23 and unknown kinds return without sending
                    // or recording the serial.
                    switch (macPort)
                    {
                        case 16:
                            string gszFILE_HEADER=string.Empty;
                            string gszFHGUID=string.Empty;
                            string gszFHSYSNo=string.Empty;
                            double gdMaxUserCounter = 0;
                            double gdCountUserCounter = 0;
                            double frigh = 0;
                            // Called with empty strings and zero values. ReturnGoodsInfo works on
                            // the buffer after the first returnlen bytes and returns the new total
                            // length, which case 1 then sends.
                            psLastSerial[PosID].returnlen = ClsRealTimeControl.ReturnGoodsInfo(psLastSerial[PosID].SendData, returnlen, gszFILE_HEADER, gszFHGUID, gszFHSYSNo, gdMaxUserCounter, gdCountUserCounter, frigh);
                            
                            goto case 1;
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 24:
                            byte tPackageType;
                            byte CurrentPackage;
                            // Three cases set the package byte. A new serial starts a paged reply
                            // at page 1 of N. A repeated serial with package byte 0 restarts the
                            // same way. Otherwise the package byte sent by the device is advanced
                            // by one page.
                            if (psLastSerial[PosID].nLaseQuerySerial != (int)curSerial)
                            {
                                if (psLastSerial[PosID].QueryDatas == null)
                                {
                                    psLastSerial[PosID].QueryDatas = new byte[ReadLength];
                                }

                                switch (macPort)
                                {
                                    default:
                                        return;
                                    case 17:
                                    case 18:
                                    case 19:
                                    case 20:
                                    case 24:
                                        if (ClsGlobal.isDevelop)
                                        {
                                            ShowTestInfo("查询数据长度:" + psLastSerial[PosID].querylen);
                                            ShowTestInfo("查询数据:" + ClsBitDataControl.GetAsciiString(psLastSerial[PosID].QueryDatas, psLastSerial[PosID].querylen));
                                        }
                                        // The page count is querylen divided by USBDATALength,
                                        // rounded up. The package byte packs it as count*16 + 1:
                                        // the high nibble is the page count and the low nibble is
                                        // the page to send. Example: querylen 120 gives 2 full
                                        // pages plus 16 bytes, so 3 pages and package byte 3*16+1
                                        // = 0x31. querylen 0 gives package byte 0, meaning no
                                        // payload page.
                                        lenData = psLastSerial[PosID].querylen / USBDATALength;
                                        if (psLastSerial[PosID].querylen % USBDATALength > 0)
                                        {
                                            lenData++;
                                        }
                                        if (lenData == 0)
                                        {
                                            packageType = 0;
                                        }
                                        else
                                        {
                                            packageType = (byte)((lenData * 16) + 1);
                                        }
                                        break;
                                }

                                
                            }
                            else if (packageType == 0)
                            {
                                lenData = psLastSerial[PosID].querylen / USBDATALength;
                                if (psLastSerial[PosID].querylen % USBDATALength > 0)
                                {
                                    lenData++;
                                }
                                if (lenData == 0)
                                {
                                    packageType = 0;
                                }
                                else
                                {
                                    packageType = (byte)((lenData * 16) + 1);
                                }
                            }
                            else
                            {
                                // Splits the incoming byte into its low nibble (page last sent)
                                // and high nibble (page count). Shifting left by 4 and casting to
                                // byte drops the high nibble, so 0x31 becomes 0x10 and then 1.
                                // When the count is not above the last page, nothing is sent;
                                // otherwise the page advances, so 0x31 becomes 0x32 and 0x33
                                // returns.
                                tPackageType = (byte)((byte)(packageType << 4) >> 4);
                                CurrentPackage = (byte)(packageType >> 4);
                                if (CurrentPackage <= tPackageType)
                                {
                                    return;
                                }
                                tPackageType++;
                                packageType = (byte)((CurrentPackage * 16) + tPackageType);
                            }
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("处理后包标识:" + packageType);
                            }
                            // Appends three header bytes after the base reply: the kind byte (with
                            // bit 0x80 set when recordcount is 1), the low byte of the serial, and
                            // the package byte. Example: a base length of 4 becomes 7.
                            returnlen = psLastSerial[PosID].returnlen;
                            if (recordcount == 1)
                            {
                                psLastSerial[PosID].SendData[returnlen] = (byte)macPort;
                                psLastSerial[PosID].SendData[returnlen] |= 0x80;
                            }
                            else
                            {
                                psLastSerial[PosID].SendData[returnlen] = (byte)macPort;
                            }
                            returnlen++;
                            psLastSerial[PosID].SendData[returnlen] = (byte)curSerial;
                            returnlen++;
                            psLastSerial[PosID].SendData[returnlen] = packageType;
                            returnlen++;
                            psLastSerial[PosID].returnlen = returnlen;

                            psLastSerial[PosID].packageType = packageType;

                            tPackageType = (byte)((byte)(packageType << 4) >> 4);
                            CurrentPackage = (byte)(packageType >> 4);
                            // A low nibble of 0 means there is no payload page, so only the header
                            // is sent.
                            if (tPackageType == 0)
                            {
                                goto case 1;
                            }
                            // Page n copies from offset (n-1)*52; full pages carry 52 bytes and
                            // the last page carries what remains. Example with querylen 120: page
                            // 2 copies 52 bytes from offset 52, and page 3 copies 120 - 2*52 = 16
                            // bytes from offset 104. With a base reply of at most 4 bytes plus the
                            // header, the longest send is 4 + 3 + 52 = 59 bytes, within the
                            // 128-byte buffer.
                            int senddatalen = 0;
                            if (psLastSerial[PosID].querylen > tPackageType * USBDATALength)
                            {
                                senddatalen = USBDATALength;
                            }
                            else
                            {
                                senddatalen = psLastSerial[PosID].querylen - (tPackageType - 1) * USBDATALength;
                            }
                            for (int i = 0; i < senddatalen; i++)
                            {
                                psLastSerial[PosID].SendData[returnlen + i] = psLastSerial[PosID].QueryDatas[(tPackageType - 1) * USBDATALength + i];
                                psLastSerial[PosID].returnlen = returnlen + senddatalen;
                            }
                            goto case 1;
                        case 21:
                        case 22:
                        case 23:
                            return;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            // Sends the completed reply and then records this serial as answered,
                            // so the cached bytes and nLaseQuerySerial stay in step for the resend
                            // check above.
                            try {
			                    serialPort1.Write(psLastSerial[PosID].SendData, 0, psLastSerial[PosID].returnlen);
		                    } catch (Exception closeEx) {
			                    CloseonError(closeEx);
		                    }
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("发送数据:" + psLastSerial[PosID].returnlen + ";" + ClsBitDataControl.GetAsciiString(psLastSerial[PosID].SendData, psLastSerial[PosID].returnlen));
                            }
                            psLastSerial[PosID].nLaseQuerySerial = (int)curSerial;
                            break;
                        default:
                            return;
                    }
                    break;

                // Commands 0x03, 0x04 and 0x11 to 0x14 (types 0x43, 0x44 and 0x51 to 0x54) are
                // accepted but not handled.
                case 0x03:
                case 0x04:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                    break;

                default:
                    exitFlag = false;
                    break;
            }
            if (exitFlag)
            {
                return;
            }
            // The second mapping flips bit 0x80: types 0x83 and 0x13 give 0x03 and 0x93, the
            // compressed record format.
            cmdType = (byte)nType;
            cmdType = (byte)(cmdType ^ 0x80);
            exitFlag = true;
            if (cmdType == (byte)0x03 || cmdType == (byte)0x93)//压缩格式
            {
                // Handled like a serial scan record, with these differences: AnalyseData is told
                // the data is compressed, the port is recorded as USB, and no acknowledgement is
                // written back. A repeat in normal mode, or a parse failure in development mode,
                // returns directly.
                byte[] sndData = new byte[4];
                ClsScanInfo tmpScanData = new ClsScanInfo();
                tmpScanData.nPort = "USB";
                bool flag = false;
                flag = objRealTimeControl.AnalyseData(data, nBytesCount, true, sndData, ref tmpScanData.cBarcode, ref tmpScanData.cSelfID, ref tmpScanData.cBill, ref tmpScanData.nAmount, ref tmpScanData.nOrginType, ref tmpScanData.nChannel, ref tmpScanData.nSerial, ref tmpScanData.cOPTime);

                tmpScanData.dtReceive = DateTime.Now;
                if (tmpScanData.nChannel < 0 || tmpScanData.nChannel > 99)
                {
                    tmpScanData.nChannel = 1;
                }
                if (psLastSerial[tmpScanData.nChannel].nLaseSerial == (int)tmpScanData.nSerial && psLastSerial[tmpScanData.nChannel].sOPTime == tmpScanData.cOPTime)
                {
                    if (!ClsGlobal.isDevelop)
                    {
                        return;
                    }
                    ShowRepeatInfo((int)tmpScanData.nSerial);
                }
                psLastSerial[tmpScanData.nChannel].nLaseSerial = (int)tmpScanData.nSerial;
                psLastSerial[tmpScanData.nChannel].sOPTime = tmpScanData.cOPTime;

                if (!flag && ClsGlobal.isDevelop)
                {
                    ShowTestInfo(Resources.rsErrorLength);
                    return;
                }
                insertdata(tmpScanData);
            }
        }

        /// <summary>
        /// 当出错误时关连接
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        private bool CloseonError(Exception ex) {
            // Resets the marker counters to start 0 and end 1 and always returns true.
            m_nStartFlag = 0;
            m_nEndFlag = 1;
            return true;
        }

        private bool ShowInfo(string msg)
        {
            try
            {
                // Called from the serial thread as well as the UI thread. Off the UI thread it
                // re-invokes itself through Invoke, which blocks until the row is added. The
                // message goes in the fourth column and a timestamp in the ninth.
                if (listView2.InvokeRequired)
                {
                    ShowInfoCallback task = new ShowInfoCallback(ShowInfo);
                    this.Invoke(task, msg);
                }
                else
                {
                    int rowcount = listView2.Items.Count;
                    ListViewItem vi = new ListViewItem(new string[] { rowcount.ToString(), string.Empty, string.Empty, msg, string.Empty, string.Empty, string.Empty, string.Empty, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff") });
                    listView2.Items.Add(vi);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
                return false;
            }
            return true;
        }

        private bool ShowTestInfo(string msg)
        {
            try
            {
                // Uses the same marshalling as ShowInfo. The fourth column gets a fixed label, and
                // the message and timestamp are joined in the ninth.
                if (listView2.InvokeRequired)
                {
                    ShowTestInfoCallback task = new ShowTestInfoCallback(ShowTestInfo);
                    this.Invoke(task, msg);
                }
                else
                {
                    int rowcount = listView2.Items.Count;
                    ListViewItem vi = new ListViewItem(new string[] { rowcount.ToString(), string.Empty, string.Empty, "收到信息", string.Empty, string.Empty, string.Empty, string.Empty, msg+"," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff") });
                    listView2.Items.Add(vi);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
                return false;
            }
            return true;
        }

        private bool ShowRepeatInfo(int serial)
        {
            try
            {
                // Logs a repeated serial number under the repeat-transfer text, with the same
                // marshalling.
                if (listView2.InvokeRequired)
                {
                    ShowRepeatInfoCallback task = new ShowRepeatInfoCallback(ShowRepeatInfo);
                    this.Invoke(task, serial);
                }
                else
                {
                    int rowcount = listView2.Items.Count;
                    ListViewItem vi = new ListViewItem(new string[] { rowcount.ToString(), string.Empty, string.Empty, Resources.rsTransRepeat, string.Empty, string.Empty, string.Empty, string.Empty, serial + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff") });
                    listView2.Items.Add(vi);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
                return false;
            }
            return true;
        }

        /*私有*/
        /// <summary>
        /// 扫描数据存储
        /// </summary>
        /// <param name="Aobj"></param>
        /// <returns></returns>
        private bool insertdata(ClsScanInfo Aobj)
        {
            try
            {
                // Uses Invoke, which is synchronous, so the serial thread waits while the record
                // is saved and shown. All of the work below runs on the UI thread.
                if (listView2.InvokeRequired)
                {
                    object[] args = { Aobj };
                    ShowCallback task = new ShowCallback(insertdata);
                    this.Invoke(task, args);
                }
                else
                {
                    // Origin types outside 0 to 10 are rejected in normal mode; development mode
                    // logs the barcode and keeps going.
                    if (Aobj.nOrginType < 0 || Aobj.nOrginType > 10)
                    {
                        if (ClsGlobal.isDevelop) {
                            ShowTestInfo(Resources.rsIncompleteInfo + Aobj.cBarcode);
                        } else {
                            return false;
                        }
                    }

                    /*盘点数量*/
                    if (Aobj.nAmount == 1.0 && ClsGlobal.defaultNumber > 0 && Aobj.cBarcode.Replace("\r", "").Replace("\0", "").Length > ClsGlobal.defaultNumber)
                    {
                        string bar = Aobj.cBarcode.Replace("\r", "").Replace("\0", "");
                        string tbar = bar.Substring(0, bar.Length - ClsGlobal.defaultNumber);
                        string tqty = bar.Substring(bar.Length - ClsGlobal.defaultNumber, ClsGlobal.defaultNumber);
                        try
                        {
                            Aobj.nAmount = Convert.ToInt16(tqty);
                            Aobj.cBarcode = tbar;
                        }
                        catch
                        {
                            Aobj.nAmount = 1;
                        }
                    }

                    string remark = Aobj.cRemark1;

                    // update runs once on the raw record and again after the clean-up below.
                    ClsASSETScanDataControl.update(Aobj);
                    // Embedded NUL characters are removed from every text field that is not null.
                    if (Aobj.cBarcode != null)
                    {
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\0","");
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
                    if (Aobj.cBill != null)
                    {
                        Aobj.cBill = Aobj.cBill.Replace("\0", "");
                    }

                    // The machine number is kept only if its first byte in the default code page
                    // is 32 to 127, and it is then cut to at most 40 bytes; otherwise it is
                    // cleared.
                    if (Aobj.cMachineNo.Length > 0)
                    {
                        byte[] tbyte=System.Text.Encoding.Default.GetBytes(Aobj.cMachineNo);
                        if (tbyte[0] >= 32 && tbyte[0] <= 127)
                        {
                            Aobj.cMachineNo = System.Text.Encoding.Default.GetString(tbyte, 0, System.Math.Min(40, tbyte.Length));
                        }
                        else
                        {
                            Aobj.cMachineNo = string.Empty;
                        }
                    }
                    ClsASSETScanDataControl.update(Aobj);
                    string tips=string.Empty;
                    bool ok = false;

                    // The database save is tried only when isInsertDB is on. insertDB returning 0
                    // is success and 2 is failure; any other value adds no text and leaves ok
                    // false.
                    if (ClsGlobal.isInsertDB)
                    {
                        int i=-1;


                        i=ClsASSETScanDataControl.insertDB(Aobj);
                        switch (i)
                        {    
                            case 0:
                                tips += CommResource.rsSaveDBSuccess;
                                ok = true;
                                break;
                            case 2:
                                tips += CommResource.rsSaveDBFail;
                                ok = false;
                                break;
                            default:

                                break;
                        }
                    }
                    // For every defaultCustomer value except one, bUseFlag records the database
                    // result only: Y on success, otherwise N plus one more counted error. It is
                    // set before the local save, so a successful local save does not change it.
                    if (!ClsGlobal.defaultCustomer.Equals("EVMETOR"))
                    {
                        if (ok)
                        {
                            Aobj.bUseFlag = "Y";
                        }
                        else
                        {
                            Aobj.bUseFlag = "N";
                            errorinsertcount++;
                        }
                    }

                    /*本地存储*/
                    if (ClsGlobal.isLocalBackup)
                    {
                        // For that same customer value, a record with an empty barcode, an empty
                        // self ID and a zero amount is not stored locally; every other record is.
                        // insertScanInfo returns 0 for saved, 1 for a repeat and 2 for a failure.
                        if (!ClsGlobal.defaultCustomer.Equals("EVMETOR") || Aobj.cBarcode.Length != 0 || Aobj.cSelfID.Length != 0 || Aobj.nAmount != 0)
                        {
                            switch (ClsASSETScanDataControl.insertScanInfo(Aobj))
                            {
                                case 0:
                                    tips += Resources.rsSaveLocal;
                                    ok = true;
                                    break;
                                case 1:
                                    tips += Resources.rsSaveRepeat;
                                    ok = false;
                                    break;
                                case 2:
                                    tips += Resources.rsSaveLocalFail;
                                    ok = false;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    if (ClsGlobal.defaultCustomer.Equals("EVMETOR"))
                    {
                        // With that customer value, an end flag of 0 closes the current document
                        // through updateScanInfoEnd.
                        if (Aobj.nEndFlag == 0)
                        {
                            ClsEVMETORScanDataControl.updateScanInfoEnd(Aobj);
                            tips += "单据结束 ";
                        }
                    }
                    // Types the record into the focused application as keystrokes. The separator
                    // settings map CR to a carriage return and Tab to a tab character; comma and
                    // semicolon stay as they are. Any other setting gives an empty separator.
                    if (ClsGlobal.isOutputCursorKey)
                    {
                        string CurString = string.Empty;
                        int tqty = 1;
                        string separate = string.Empty;
                        string betweenseparate = string.Empty;

                        Aobj.cBarcode = Aobj.cBarcode.Replace("\r", "");

                        betweenseparate = string.Empty;
                        if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals("CR"))
                        {
                            betweenseparate = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(","))
                        {
                            betweenseparate = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(";"))
                        {
                            betweenseparate = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals("Tab"))
                        {
                            betweenseparate = '\t'.ToString();
                        }

                        separate = string.Empty;
                        if (ClsGlobal.defaultBarcodeSeparate.Equals("CR"))
                        {
                            separate = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(","))
                        {
                            separate = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(";"))
                        {
                            separate = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals("Tab"))
                        {
                            separate = '\t'.ToString();
                        }


                        // Type 0 sends the barcode, then the between-separator repeated
                        // defaultBarcodeBetweenSeparateNum times, then the amount, then the record
                        // separator repeated defaultBarcodeSeparateNum times. Example: barcode A1,
                        // amount 2, Tab once and CR once types A1, a tab, 2 and a carriage return.
                        if (ClsGlobal.defaultOutputCursorKeyType == 0)
                        {
                            
                            CurString = Aobj.cBarcode;
                            clsKeyBoard.SetCharTokeyboard(CurString);

                            for (int j = 0; j < ClsGlobal.defaultBarcodeBetweenSeparateNum; j++)
                            {
                                clsKeyBoard.SetCharTokeyboard(betweenseparate);
                            }

                            clsKeyBoard.SetCharTokeyboard(Aobj.nAmount.ToString());

                            for (int j = 0; j < ClsGlobal.defaultBarcodeSeparateNum; j++)
                            {
                                clsKeyBoard.SetCharTokeyboard(separate);
                            }
                        }
                        else
                        {
                            // Any other type repeats the barcode once per unit, rounding the
                            // amount up. An amount of 2.5 types the barcode and its separators 3
                            // times; an amount of 0 types nothing.
                            CurString = Aobj.cBarcode;
                            tqty = Convert.ToInt32(Math.Ceiling(Aobj.nAmount));
                            for (int i = 0; i < tqty; i++)
                            {
                                clsKeyBoard.SetCharTokeyboard(CurString);
                                for (int j = 0; j < ClsGlobal.defaultBarcodeSeparateNum; j++)
                                {
                                    clsKeyBoard.SetCharTokeyboard(separate);
                                }
                            }
                        }
                    }
                    
                    // The status text collects the database, local and end messages in order. When
                    // none of them ran, a no-process text is used. A receive timestamp is always
                    // appended, with the remark before it in development mode.
                    if (tips.Length == 0)
                    {
                        tips = Resources.rsNoProcess;
                    }

                    if (ClsGlobal.isDevelop)
                    {
                        tips = tips + remark + "," + Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff");
                    }
                    else
                    {
                        tips = tips  + Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff");
                    }
                    // Row columns are index, type, self ID, barcode, batch, amount, price,
                    // channel, status and bill. The new row is scrolled into view and selected.
                    int rowcount = listView2.Items.Count;

                    ListViewItem lvitem = null;
                    lvitem = new ListViewItem(new string[] { rowcount.ToString(), Aobj.nType, Aobj.cSelfID, Aobj.cBarcode, Aobj.cBatch, Aobj.nAmount.ToString(), Aobj.nPrice.ToString(), Aobj.nChannel.ToString(), tips,Aobj.cBill });
                    
                    listView2.Items.Add(lvitem);
                    listView2.Items[listView2.Items.Count - 1].EnsureVisible();
                    listView2.Items[listView2.Items.Count - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowSaveFail(this, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Delegate types that the helpers use to marshal themselves back onto the UI thread
        /// through Invoke.
        /// </summary>
        private delegate bool ShowInfoCallback(string msg);
        private delegate bool ShowTestInfoCallback(string msg);
        private delegate bool ShowRepeatInfoCallback(int serial);
        private delegate bool ShowCallback(ClsScanInfo Aobj);
        private delegate bool CloseonErrorCallback(Exception ex);

        #region 定时器功能

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Keeps a clock in the status bar.
            toolStripStatusLabel1.Text = DateTime.Now.ToLocalTime().ToString();
        }


        #endregion

        private void tsbtnSystemSetup_Click(object sender, EventArgs e)
        {
            // Closes any earlier settings dialog so only one instance exists. The new one gets a
            // fresh Frm433Setup before it is shown modally.
            if (pFrmParameter != null && !pFrmParameter.IsDisposed)
            {
                pFrmParameter.Close();
                pFrmParameter = null;
            }
            
            pFrmParameter = new FrmParameterCYTATRO();
            Frm433Setup tempFrm433Setup = new Frm433Setup();
            pFrmParameter.set433SetupForm(tempFrm433Setup);
            pFrmParameter.ShowDialog();
            // After OK, the skin is reloaded only when its name changed. Menus are then rebuilt
            // from the new settings and the send directory is created if missing. Failures are
            // shown in the list and logged rather than thrown.
            if (pFrmParameter.DialogResult == DialogResult.OK && ClsGlobal.defaultSkinName!= pFrmParameter.OldSkinName)
            {
                skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
            }
            if (pFrmParameter.DialogResult == DialogResult.OK)
            {
                setShowMenu();
                try
                {
                    if (!Directory.Exists(ClsGlobal.ssFileSendDir))
                    {
                        try
                        {
                            Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                        }
                        catch (Exception ex)
                        {
                            ShowInfo("创建目录失败");
                            ClsFormInfo.LogError(ex);
                            ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                        }
                    }
                }
                catch (Exception ex)
                {

                    ShowInfo("判断目录失败");
                    ShowInfo(ClsGlobal.ssFileSendDir);
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                }
            }
        }

        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            // Four customer values use a separate query form created on each click; all others go
            // through the single pfrmQuery slot.
            if (ClsGlobal.defaultCustomer.Equals("ASSETTWO") || ClsGlobal.defaultCustomer.Equals("ASSET3") || ClsGlobal.defaultCustomer.Equals("ASSET4")|| ClsGlobal.defaultCustomer.Equals("ASSET5"))
            {
                frmASSETTWOQuery tempQueryForm = new frmASSETTWOQuery();
                tempQueryForm.ShowDialog();
                return;
            }

            if (pfrmQuery != null&& !pfrmQuery.IsDisposed)
            {
                pfrmQuery.Close();
                pfrmQuery = null;
            }
            
            pfrmQuery = new frmASSETQuery();
            pfrmQuery.ShowDialog();
        }

        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            // The window goes to the tray on minimise only when auto-run on start is enabled;
            // otherwise it minimises normally.
            if (this.WindowState == FormWindowState.Minimized)
            {
                if (ClsGlobal.isAutoRunOnStart)
                {
                    MinimizeForm();
                }
            }
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Restores the window from the tray and hides the icon again.
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.notifyIcon1.Visible = false;
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // Menus are rebuilt once the form is visible, and with auto-run on start the program
            // moves to the tray straight away.
            setShowMenu();
            if (ClsGlobal.isAutoRunOnStart)
            {
                MinimizeForm();
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing goes ahead only when the confirmation returns OK; any other answer cancels
            // it.
            DialogResult result = ClsFormInfo.ShowConfirm(this, CommResource.rsCloseSystem);
            e.Cancel = (result == DialogResult.OK) ? false : true;
        }


        private void tsmiSave_Click(object sender, EventArgs e)
        {
            // Exports the log as text: a header line of column captions, then one line per row,
            // with values joined by semicolons. The file goes to the save directory, or to the
            // config path when that setting is blank. Its name is a yyyyMMddHHmmss stamp followed
            // by listview.txt.
            string szFile = (ClsGlobal.ssFileSaveDir);
            if (szFile.Trim().Length == 0)
            {
                szFile = (ClsGlobal.xmlConfigPath);
            }
            StreamWriter sw = new StreamWriter(szFile + "\\" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "listview.txt", false);
            try
            {
                string tmpstr = string.Empty;
                string tmplinestr = string.Empty;
                for (int i = 0; i < listView2.Columns.Count; i++)
                {
                    tmpstr = listView2.Columns[i].Text;
                    if (tmplinestr.Length == 0)
                    {
                        tmplinestr = tmpstr;
                    }
                    else
                    {
                        tmplinestr = tmplinestr + ";" + tmpstr;
                    }
                }

                sw.WriteLine(tmplinestr);

                foreach (ListViewItem lvi in listView2.Items)
                {
                    tmplinestr = string.Empty;
                    for (int i = 0; i < lvi.SubItems.Count; i++)
                    {
                        tmpstr = lvi.SubItems[i].Text;
                        if (tmplinestr.Length == 0)
                        {
                            tmplinestr = tmpstr;
                        }
                        else
                        {
                            tmplinestr = tmplinestr + ";" + tmpstr;
                        }
                    }
                    
                    sw.WriteLine(tmplinestr);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail, ex);
            }
            finally
            {
                // The writer is flushed and closed even when writing fails.
                sw.Flush();
                sw.Close();
            }
        }

        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private bool AttemptConnection()
        {
            // Returns true at once when hasConnected is set. Otherwise a non-zero result from the
            // download interface counts as a failure and is logged.
            if (!hasConnected)
            {
                if (clsDownLoadIntf.AttemptConnection() != 0)
                {
                    ShowInfo(Resources.rsOpenUSBFail);
                    return false;
                }
                ShowInfo(Resources.rsOpenUSBSuccess);
            }
            return true;
        }

        private void downloadfile(string filename)
        {
            // Transfers the file; only a 0 result is logged as success.
            if (clsDownLoadIntf.Transferfile(filename) == 0)
            {
                ShowInfo(Resources.rsDownloadSuccess);
            }
            else
            {
                ShowInfo(Resources.rsDownloadFail);
            }
        }

        private void DownloadGoods(bool isLocal,bool isIndex,bool isLot)
        {
            // Builds GOODS.DLF and its GOODS.IDX index in the send directory. It then pushes the
            // data file and, when isIndex is set, the index file to the device, with fixed pauses
            // between each command and its transfer.
            string szSouceFileName = ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
            string szIndexFileName=ClsGlobal.ssFileSendDir + "\\GOODS.IDX";
            if (!Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try {
		            Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
	            } catch (Exception ex) {
                    ShowInfo("创建目录失败");
		            ClsFormInfo.LogError(ex);
					ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
		            return;
	            }
            }
            int ret = 0;
            // getGoodsFileIndex returns a positive value when the files were built, 0 for no data
            // and a negative value on error. Only the first case continues.
            ret = objRealTimeControl.getGoodsFileIndex(ClsGlobal.ssFileSendDir, szSouceFileName, szIndexFileName);
            if (ret > 0)
            {
                ShowInfo(Resources.rsCreateFileSuccess);
            }
            else if (ret == 0)
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(Resources.rsCreateFileError);
                return;
            }

            Thread.Sleep(1000);

            ShowInfo(Resources.rsDownloadStart);
            FileInfo fi = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.DLF");
            FileInfo fi2 = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.IDX");
            // The index file length is used later to choose the pause before the index is sent.
            long tmplen1 = fi.Length;
            long tmplen2 = fi2.Length;
            if (!AttemptConnection())
            {
                return;
            }
            ShowInfo("开始下载信息表");

            // DoEvents lets the list show the new messages before the blocking sleep.
            Application.DoEvents();
            Thread.Sleep(500);

            this.Cursor = Cursors.WaitCursor;//开始等待
            // System number 9800 uses the generic DownloadCMD with a command byte; other systems
            // use the dedicated item command. A result of -2 means no data: the transfer is
            // skipped, but the index step still runs. 0 means ready to transfer, and anything else
            // aborts with the cursor restored.
            if (ClsGlobal.defaultSystemNo.Equals("9800"))
            {
                ret = clsDownLoadIntf.DownloadCMD(szSouceFileName, 0x91);
            }
            else
            {
                ret = clsDownLoadIntf.ItemDownloadCMD(szSouceFileName);
            }
            if (ret == -2)
            {
                ShowInfo(CommResource.rsNoData);
            }
            else if (ret == 0)
            {
                Application.DoEvents();
                Thread.Sleep(500);
                downloadfile(szSouceFileName);
            }
            else
            {
                ShowInfo(Resources.rsErrorRespond);
                this.Cursor = Cursors.Default;
                return;
            }


            if (isIndex)
            {
                int kind;
                int delaytime = 5;
                // The pause before the index command grows with the index size: above 3 MB waits
                // 60 s, 2 to 3 MB 40 s, 1 to 2 MB 30 s, 0.5 to 1 MB 20 s, smaller non-empty files
                // 5 s, and an empty file 2 s. Example: a 1.5 MB index waits 30000 ms. The UI
                // thread is blocked during the Thread.Sleep.
                if (tmplen2 > 3 * 1024 * 1024) kind = 1;
                else if (tmplen2 > 2 * 1024 * 1024 && tmplen2 < 3 * 1024 * 1024) kind = 2;
                else if (tmplen2 > 1 * 1024 * 1024 && tmplen2 < 2 * 1024 * 1024) kind = 3;
                else if (tmplen2 > 0.5 * 1024 * 1024 && tmplen2 < 1 * 1024 * 1024) kind = 4;
                else if (tmplen2 > 0) kind = 5;
                else kind = 6;

                switch (kind)
                {
                    case 1:
                        delaytime = 60000;
                        break;
                    case 2:
                        delaytime = 40000;
                        break;
                    case 3:
                        delaytime = 30000;
                        break;
                    case 4:
                        delaytime = 20000;
                        break;
                    case 5:
                        delaytime = 5000;
                        break;
                    case 6:
                        delaytime = 2000;
                        break;
                }

                ShowInfo(Resources.rsDownloadStartIndex);

                Application.DoEvents();

                Thread.Sleep(delaytime);

                // Same command choice and result handling as for the data file.
                if (ClsGlobal.defaultSystemNo.Equals("9800"))
                {
                    ret = clsDownLoadIntf.DownloadCMD(szIndexFileName, 0x94);
                }
                else
                {
                    ret = clsDownLoadIntf.IndexDownloadCMD(szIndexFileName);
                }
                if (ret == -2)
                {
                    ShowInfo(CommResource.rsNoData);
                }
                else if (ret == 0)
                {
                    Application.DoEvents();
                    Thread.Sleep(500);
                    downloadfile(szIndexFileName);
                }
                else
                {
                    ShowInfo(Resources.rsErrorRespond);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            ShowInfo("下载资产设备信息表操作完成");

            this.Cursor = Cursors.Default;
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            string szFile = string.Empty;
            // Asks for a program file, connects, pauses 3 s, sends the program command, pauses 3 s
            // again and transfers the file. A cancelled file dialog, a failed connection or a
            // non-zero command result stops before the transfer.
            if (DialogResult.OK != this.ofdProgram.ShowDialog()) return;
            szFile = ofdProgram.FileName;
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();
            Thread.Sleep(3000);
            int ret = -1;
            
            if (ClsGlobal.defaultSystemNo.Equals("9800"))
            {
                ret = clsDownLoadIntf.DownloadCMD(szFile, 0x92);
            }
            else
            {
                ret = clsDownLoadIntf.FIREDownloadCMD(szFile);
            }
            if (ret != 0)
            {
                ShowInfo(Resources.rsErrorRespond);
                return;
            }
            Application.DoEvents();
            Thread.Sleep(3000);
            downloadfile(szFile);
        }

        private void ToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            string szFile = string.Empty;
            if (DialogResult.OK != this.ofdCommodity.ShowDialog()) return;
            szFile = ofdCommodity.FileName;
            // Clears the GOODS data first; importdata then loads the chosen file, and its result
            // text is shown.
            this.Cursor = Cursors.WaitCursor;
            ClsDataControl tmpDataControl=new ClsDataControl();
            tmpDataControl.DeleteData("GOODS");
            ShowInfo(Resources.rsImportStart);
            string szResult = tmpDataControl.importdata("GOODS",szFile);

            ShowInfo(szResult);
            this.Cursor = Cursors.Default;
        }

        private void ToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // Opens the parameter file dialog in type 0.
            FrmParameterFile2 tfrmLocationDown = new FrmParameterFile2();
            tfrmLocationDown.setType(0);
            tfrmLocationDown.ShowDialog();
        }

       
        private void ToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            // Opens the database connection first when one is configured, then builds and
            // downloads the goods and index files.
            openconnect();
            
            DownloadGoods(false,true,true);
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void ApplyResource() {  
            // Reapplies localized texts for the current UI culture from frmMain1's resources. This
            // covers every top-level control, top-level menu items and their direct children,
            // toolbar buttons and split-button drop-downs, and list columns. Columns are looked up
            // by their Tag, so each header needs a non-null Tag.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain1));

            foreach (System.Windows.Forms.Control c in this.Controls)
            {
                resources.ApplyResources(c, c.Name);
            }
           
            int i=0;
            int j = 0;

            for (i = 0, j = this.menuStrip1.Items.Count; i < j; i++)
            {
                object o = this.menuStrip1.Items[i];

                if (o.GetType() == typeof(ToolStripMenuItem))
                {
                    resources.ApplyResources(o, ((ToolStripMenuItem)o).Name);

                    for (int k = 0, t = ((ToolStripMenuItem)o).DropDownItems.Count; k < t; k++)
                    {
                        object p = ((ToolStripMenuItem)o).DropDownItems[k];

                        if (p.GetType() == typeof(ToolStripMenuItem))
                        {
                            resources.ApplyResources(p, ((ToolStripMenuItem)p).Name);
                        }
                    }
                }
            }

            for (i = 0, j = this.tsDownload.Items.Count; i < j; i++)
            {
                object o = this.tsDownload.Items[i];

                if (o.GetType() == typeof(ToolStripButton))
                {
                    resources.ApplyResources(o, ((ToolStripButton)o).Name);
                }
                if (o.GetType() == typeof(ToolStripSplitButton))
                {
                    resources.ApplyResources(o, ((ToolStripSplitButton)o).Name);
                    for (int k = 0; k < ((ToolStripSplitButton)o).DropDownItems.Count; k++)
                    {
                        ToolStripItem o2 = ((ToolStripSplitButton)o).DropDownItems[k];
                        resources.ApplyResources(o2, o2.Name);
                    }

                }
            }

            for (int k = 0; k < this.listView2.Columns.Count; k++)
            {
                ColumnHeader o2 = this.listView2.Columns[k];
                resources.ApplyResources(o2, o2.Tag.ToString());
            }

            // The title is the assembly title in Chinese mode and the trademark in English mode.
            if (languagetype == 0)
            {
                this.Text = AssemblyTitle;
            }
            else
            {
                this.Text = AssemblyTrademark;
            }

        }

        private void tsmiZHS_Click(object sender, EventArgs e)
        {
            // The culture has to be set before ApplyResource, because the resource manager reads
            // the thread's CurrentUICulture. Resources.Culture is updated afterwards for runtime
            // messages.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("");
            ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("");
            helpToolStripMenuItem.Visible = true;
            this.languagetype = 0;
            ApplyResource();
            BRATENO.Properties.Resources.Culture = ClsGlobal.AppCultureInfo;
        }

        private void tsmiEnglish_Click(object sender, EventArgs e)
        {
            // Same switch as tsmiZHS_Click, but to English resources with Help hidden.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
            ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("en");
            helpToolStripMenuItem.Visible = false;
            this.languagetype = 1;
            ApplyResource();
            ClsGlobal.AppCultureInfo = ClsGlobal.AppCultureInfo;
            BRATENO.Properties.Resources.Culture = ClsGlobal.AppCultureInfo;
        }

        private void tsmiGoodsQuery_Click(object sender, EventArgs e)
        {
            // A database connection is opened only when records go to the software database and
            // queries are not local. The goods query dialog is then recreated.
            if (ClsGlobal.isInsertSoftwareDB && !ClsGlobal.isLocalQuery)
            {
                openconnect();
            }
            if (pfrmGoodsQuery2 != null && !pfrmGoodsQuery2.IsDisposed)
            {
                pfrmGoodsQuery2.Close();
                pfrmGoodsQuery2 = null;
            }

            pfrmGoodsQuery2 = new frmGoodsQuery2();
            pfrmGoodsQuery2.ShowDialog();
        }
        private void tsmiUpUSBData_Click(object sender, EventArgs e)
        {
            // USB upload: opens the database if configured, resets the error counter, connects,
            // sends the upload command, then polls the device on the UI thread until input stops.
            // Each received chunk goes through receivedata, whose helpers run directly because no
            // Invoke is needed here.
            openconnect();

            errorinsertcount = 0;
            this.toolStripStatusLabel1.Text = errorinsertcount.ToString();
            receivetype = 2;
            
            
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();
            Thread.Sleep(500);
            int ret = -1;

            // 9800 uses UploadCMD with a command byte and other systems use ItemUploadCMD. A
            // non-zero result aborts before the loop.
            if (ClsGlobal.defaultSystemNo.Equals("9800"))
            {
                ret = clsDownLoadIntf.UploadCMD(0x93);
            }
            else
            {
                ret = clsDownLoadIntf.ItemUploadCMD();
            }
            if (ret != 0)
            {
                ShowInfo(Resources.rsErrorRespond);
                return;
            }
            this.threadrunflag = true;

            this.setStateMode(true);
            int flag = 0;
            Application.DoEvents();
            Thread.Sleep(10);
            int recvLength = 0;
            byte[] extData = new byte[ReadLength];
            DateTime lastReceiveData = DateTime.Now;
            // In the polling loop, Application.DoEvents runs once every 201 passes so the window
            // can repaint and react. The loop ends when threadrunflag is cleared, when ListenerPOS
            // throws, or when more than 5 seconds pass without data. dt is now minus 5 s, so dt
            // later than lastReceiveData means the last data is older than 5 s.
            while (true)
            {
                if (flag > 200)
                {
                    flag = 0;
                    Application.DoEvents();
                }
                if (!threadrunflag) break;
                DateTime dt = DateTime.Now;
                dt = dt.AddSeconds(-5);
                if (dt.CompareTo(lastReceiveData) > 0) break;

                try
                {
                    recvLength = clsDownLoadIntf.ListenerPOS(extData, 8);
                }
                catch (Exception exc)
                {
                    ClsFormInfo.LogError(exc);
                    break;
                }

                // Only a positive length counts as data and resets the inactivity timer.
                if (recvLength > 0) {
                    lastReceiveData = DateTime.Now;
                    receivedata(extData,recvLength);
                }

                flag++;
            }
            // Buttons are re-enabled and the number of records that failed the database save is
            // shown.
            this.setStateMode(false);

            this.toolStripStatusLabel1.Text = errorinsertcount.ToString();
        }

        private void tsbtnReceiveUSB_Click(object sender, EventArgs e)
        {
            // Toolbar shortcut for the same USB upload as the menu item.
            this.tsmiUpUSBData_Click(null, null);
        }

        private void tsbtnDownload_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down.
            tsbtnDownload.ShowDropDown();
        }

        private void tsmiDownloadBill_Click(object sender, EventArgs e)
        {
        }

        private void frmASSETMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Environment.Exit ends the whole process with exit code 0 once the main window has
            // closed, including any other threads still running.
            Environment.Exit(0);

            System.Diagnostics.Process pro = System.Diagnostics.Process.GetCurrentProcess();
            pro.Kill();
        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
        }

        private void tsmiDownloadLocal_Click(object sender, EventArgs e)
        {
            // Each import branch below asks for an Excel file, clears GOODS, imports with the
            // customer-specific importer and shows the result. A cancelled dialog or a failed
            // import returns before any download. A customer value matching none of the branches
            // goes straight to DownloadGoods with the existing data.
            if (ClsGlobal.defaultCustomer.Equals("ASSETTWO"))
            {
                string szFile = string.Empty;
                if (DialogResult.OK != this.ofdCommodity.ShowDialog()) return;
                szFile = ofdCommodity.FileName;
                this.Cursor = Cursors.WaitCursor;
                ClsASSETFileOPControl tmpFileOPControl = new ClsASSETFileOPControl();
                tmpFileOPControl.DeleteData("GOODS");
                ShowInfo(Resources.rsImportStart);
                bool flag = tmpFileOPControl.ImportExcel("GOODS", szFile, true);
                string result = string.Empty;
                if (flag)
                {
                    result = CommResource.rsImportSuccess;
                }
                else
                {
                    result = CommResource.rsImportFail;
                }
                ShowInfo(result);
                this.Cursor = Cursors.Default;
                if (!flag) return;
            }

            if (ClsGlobal.defaultCustomer.Equals("ASSET3") || ClsGlobal.defaultCustomer.Equals("ASSET4"))
            {
                string szFile = string.Empty;
                if (DialogResult.OK != this.ofdCommodity.ShowDialog()) return;
                szFile = ofdCommodity.FileName;
                this.Cursor = Cursors.WaitCursor;
                ClsASSET3FileOPControl tmpFileOPControl = new ClsASSET3FileOPControl();
                tmpFileOPControl.DeleteData("GOODS");
                ShowInfo(Resources.rsImportStart);
                bool flag = tmpFileOPControl.ImportExcel("GOODS", szFile, true);
                string result = string.Empty;
                if (flag)
                {
                    result = CommResource.rsImportSuccess;
                }
                else
                {
                    result = CommResource.rsImportFail;
                }
                ShowInfo(result);
                this.Cursor = Cursors.Default;
                if (!flag) return;

            }
            if (ClsGlobal.defaultCustomer.Equals("ASSET5"))
            {
                string szFile = string.Empty;
                if (DialogResult.OK != this.ofdCommodity.ShowDialog()) return;
                szFile = ofdCommodity.FileName;
                this.Cursor = Cursors.WaitCursor;
                ClsASSET5FileOPControl tmpFileOPControl = new ClsASSET5FileOPControl();
                tmpFileOPControl.DeleteData("GOODS");
                ShowInfo(Resources.rsImportStart);
                bool flag = tmpFileOPControl.ImportExcel("GOODS", szFile, true);
                string result = string.Empty;
                if (flag)
                {
                    result = CommResource.rsImportSuccess;
                }
                else
                {
                    result = CommResource.rsImportFail;
                }
                ShowInfo(result);
                this.Cursor = Cursors.Default;
                if (!flag) return;

            }
            // Builds and downloads GOODS.DLF and GOODS.IDX from the imported data.
            DownloadGoods(true,true,true);
        }

        private void tsmiDownloadLocalVender_Click(object sender, EventArgs e)
        {
            // Imports a vendor spreadsheet into VENDOR, builds VENDOR.DLF with command 0x9D,
            // connects, and downloads the file after a 2 s pause. The import result is shown but
            // does not stop the file build. get_BaseFile returns a positive value when the file is
            // built, 0 for no data and a negative value on error.
            string szFile = string.Empty;
            if (DialogResult.OK != this.ofdCommodity.ShowDialog()) return;
            szFile = ofdCommodity.FileName;
            this.Cursor = Cursors.WaitCursor;
            ClsASSET5FileOPControl tmpFileOPControl = new ClsASSET5FileOPControl();
            tmpFileOPControl.DeleteData("VENDOR");
            ShowInfo(Resources.rsImportStart);
            bool flag = tmpFileOPControl.ImportExcelBase("VENDOR", szFile, true);
            string result = string.Empty;
            if (flag)
            {
                result = CommResource.rsImportSuccess;
            }
            else
            {
                result = CommResource.rsImportFail;
            }
            ShowInfo(result);
            this.Cursor = Cursors.Default;
            ShowInfo("下载存放地表");
            string szSourceFileDir = ClsGlobal.ssFileSendDir;
            szFile = szSourceFileDir + "\\VENDOR.DLF";

            Cls787DataQueryControl tmpDataControl = new Cls787DataQueryControl();
            int ret = -1;
            ret = tmpDataControl.get_BaseFile(0X9D,"VENDOR", true, szSourceFileDir, szFile);

            if (ret > 0)
            {
                ShowInfo(Resources.rsCreateFileSuccess);
            }
            else if (ret == 0)
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(Resources.rsCreateFileError);
                return;
            }

            Thread.Sleep(1000);

            ShowInfo(Resources.rsDownloadStart);
            if (!AttemptConnection())
            {
                return;
            }

            Application.DoEvents();
            Thread.Sleep(2000);
            // A DownloadCMD result of 0 transfers the file, -2 means no data, and anything else is
            // logged as a device error.
            ret = clsDownLoadIntf.DownloadCMD(szFile, 0x9D);

            if (ret == 0)
            {
                Application.DoEvents();
                Thread.Sleep(500);
                downloadfile(szFile);
            }
            else if (ret==-2)
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(Resources.rsErrorRespond);
                return;
            }
        }

    }
}
