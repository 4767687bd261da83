/*
 * Runs a window that sends goods files to a device through clsDownLoadIntf and receives scan
 * records back from it. Downloading goes from the split button through openconnect, which opens a
 * shared OLE DB connection held in ClsGlobal, to DownloadGoods, which builds the goods, index and
 * lot files and sends each one as a command followed by a file transfer. Uploading runs a polling
 * loop in tsmiUpUSBData_Click that hands each received block to receivedata. receivedata sorts the
 * block by packet type and passes scan records to insertdata, which cleans them and stores them.
 * Per-channel last serial numbers kept in psLastSerial make repeated records get dropped across
 * blocks.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Threading;
using System.IO.Ports;
using System.IO;
using System.Reflection;


using Entity.STK;
using Control.STK;
using BRATENO;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Boundary.STK
{
    public partial class FrmCYMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Size of the buffer passed to clsDownLoadIntf.listener2 on every read in the upload loop;
        /// receivedata is given the byte count actually read, not this length.
        /// </summary>
        private const int ReadLength = 1024;
        /// <summary>
        /// receivedata adds one to this for each 0xFF packet; CloseonError resets it to 0 and sets
        /// m_nEndFlag to 1.
        /// </summary>
        int m_nStartFlag = 0;     // 是否显示或隐藏数据
        int m_nEndFlag = 0;

        /// <summary>
        /// Set true when an upload starts; the upload loop leaves as soon as it reads false.
        /// </summary>
        private bool threadrunflag = false;

        /// <summary>
        /// Used by insertdata to pass each scan record on, and to store it locally when local
        /// backup is on.
        /// </summary>
        ClsScanDataControl objControl = new ClsScanDataControl(); // 实时控制对象
        /// <summary>
        /// Builds the goods, index and lot files that DownloadGoods then sends.
        /// </summary>
        private ClsDataQueryControl objDataQueryControl = new ClsDataQueryControl();  // USB下载控制对象

        private Boundary.BRATANIA.ClsFormProcess2 pClsFormProcess = null;

        /// <summary>
        /// Indexed by channel number; receivedata maps channels above 99 to 1 so the index stays
        /// within the 100 entries. Because the elements are structs held in an array, assigning
        /// psLastSerial[n].field updates the stored entry in place.
        /// </summary>
        private sLastSerial[] psLastSerial = new sLastSerial[100]; // 数组0不使用

        // 语言类型 0-简体 1-繁体 2-日文 3-韩文 4-online
        int languagetype = 0;
        // 接收方式 0-USB 1-232
        int receivetype = 0;
        private const int USBDATALength = 52;

        /// <summary>
        /// Per-channel record; receivedata compares an incoming record's serial and operation time
        /// with the ones stored here to skip a record it has already taken.
        /// </summary>
        struct sLastSerial
        {
            public byte cPosID;
            public int nLaseSerial;
            public string sOPTime;
            // 查询记录上次序列号
            public int nLaseQuerySerial; // 序列号
            // 查询记录发送缓冲区
            public byte[] SendData;
            public byte[] QueryDatas;
            public byte packageType;
            public int returnlen;
            // 查询177返回
            public int querylen;
            public DataTable dtData;
            public int recordcount;
            public int recordno;
        }

        public FrmCYMain()
        {
            this.InitializeComponent();
        }

        #region 界面显示
        /// <summary>
        /// Creates the form-process helper on first call and returns the same instance afterwards;
        /// the load and setup handlers create it the same way, so whichever runs first builds it.
        /// </summary>
        public Boundary.BRATANIA.ClsFormProcess2 getFormProcess()
        {
            if (this.pClsFormProcess == null)
            {
                this.pClsFormProcess = new Boundary.BRATANIA.ClsFormProcess2(this, true);
            }
            return this.pClsFormProcess;
        }

        #region assembly attribute accessors

        /// <summary>
        /// Returns the non-empty AssemblyTitle of the running assembly, or else the assembly file
        /// name without extension taken from its CodeBase.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (customAttributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)customAttributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }



        #endregion

        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
        }

        #region 工具栏操作
        /// <summary>
        /// Shows the parameter dialog and, only when it closes with OK, re-reads the configured
        /// connection string. Success here means just that the string is non-empty; no connection
        /// is opened.
        /// </summary>
        private void tsbtnSystemSetup_Click(object sender, EventArgs e)
        {
            FrmCYParameter Aform = new FrmCYParameter();
            if (Aform.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string s = string.Empty;
                s = DBAccess.EAI.ClsDataConnect.getConnectionstring();
                if (this.pClsFormProcess == null)
                {
                    this.pClsFormProcess = new Boundary.BRATANIA.ClsFormProcess2(this, true);
                }
                this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDB;
                if (s != null && s.Trim().Length > 0)
                {
                    this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDBSuccess;
                }
                else
                {
                    this.toolStripStatusLabel3.Text = "";
                    this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDBFail;
                }
            }
        }
        #endregion 工具栏操作


        /// <summary>
        /// Sets shared defaults from resources, applies the configured skin and reports whether a
        /// connection string is configured. The temporary data helper in ClsGlobal is created only
        /// when that string is non-empty; an empty string returns before it.
        /// </summary>
        private void FrmCYMain_Load(object sender, EventArgs e)
        {
            // These globals are set before the skin and connection checks that follow.
            DBAccess.EAI.ClsGlobal.defaultSystemNo = global::BRATENO.Properties.ImgResources.rsSystemNo;
            DBAccess.EAI.ClsGlobal.defaultCustomer = global::BRATENO.Properties.ImgResources.rsSystemCustomer;
            DBAccess.EAI.ClsGlobal.appicon = global::BRATENO.Properties.ImgResources.form_Icon;

            if (this.pClsFormProcess == null)
            {
                this.pClsFormProcess = new Boundary.BRATANIA.ClsFormProcess2(this, true);
            }
            // The skin file comes from ClsGlobal.defaultSkinName, replacing the null set in
            // InitializeComponent.
            skinEngine1.SkinFile = DBAccess.EAI.ClsGlobal.defaultSkinName;
            string s = string.Empty;
            s = DBAccess.EAI.ClsDataConnect.getConnectionstring();
            if (this.pClsFormProcess == null)
            {
                this.pClsFormProcess = new Boundary.BRATANIA.ClsFormProcess2(this, true);
            }
            this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDB;
            if (s != null && s.Trim().Length > 0)
            {
                this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDBSuccess;
            }
            else
            {
                this.toolStripStatusLabel3.Text = "";
                this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDBFail;
                return;
            }
            DBAccess.EAI.ClsGlobal.objTempDataConnect = new ClsOleDataHepler();
        }


        /// <summary>
        /// Asks for confirmation; any answer other than OK cancels the close.
        /// </summary>
        private void FrmCYMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult pDialogResult = Boundary.BRATANIA.ClsFormInfo.ShowConfirm(this, BRATENO.Properties.CommResource.rsCloseSystem);
            e.Cancel = !(pDialogResult == System.Windows.Forms.DialogResult.OK);
        }

        /// <summary>
        /// Returns true at once when ClsGlobal already holds a connection. With no configured
        /// string it shows the connection dialog and reads the string again after OK; a cancelled
        /// dialog returns false. Any failure while opening is logged with code EU0001001 and
        /// returns false, leaving objDataConnect null so the next call tries again.
        /// </summary>
        private bool openconnect()
        {
            if (DBAccess.EAI.ClsGlobal.objDataConnect != null)
                return true;

            string constringconfig = DBAccess.EAI.ClsDataConnect.GetConnection();
            try
            {
                if (constringconfig == null || constringconfig.Trim().Length == 0)
                {
                    FrmCYDBConnect conn = new FrmCYDBConnect();

                    if (conn.ShowDialog() == DialogResult.OK)
                    {
                        constringconfig = DBAccess.EAI.ClsDataConnect.GetConnection();
                        
                        OleDbConnection con = new OleDbConnection(constringconfig);
                        con.ConnectionString = constringconfig;
                        // Shows the connection string that was used in label1 on the form.
                        label1.Text = constringconfig;
                        con.Open();
                        DBAccess.EAI.ClsGlobal.objDataConnect = new ClsDataConnect(con);
                        return true;
                    }
                    return false;
                }
                else
                {
                    OleDbConnection OleCon = new OleDbConnection(constringconfig);
                    OleCon.Open();
                    DBAccess.EAI.ClsGlobal.objDataConnect = new ClsDataConnect(OleCon);
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBAccess.EAI.ClsGlobal.objErrorControl.WriteErrorLog("EU0001001", "数据库连接出错！", ex.Message, "");
                return false;
            }
        }


        #region 下载
        /// <summary>
        /// Stops without a message of its own when no connection can be opened; otherwise downloads
        /// goods with the index and lot files and isLocal false.
        /// </summary>
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            if (!openconnect())
                return;
            DownloadGoods(false, true, true);//下载
        }

        /// <summary>
        /// Builds the goods, index and lot files in ClsGlobal.ssFileSendDir and sends them to the
        /// device in that order. Each send is a command followed, when the command returns 0, by a
        /// file transfer; a command result of -2 reports no data and moves on to the next file, and
        /// any other nonzero result shows an error, resets the cursor and stops. The whole method
        /// runs on the UI thread, so Application.DoEvents before each pause lets the status text
        /// repaint.
        /// </summary>
        private void DownloadGoods(bool isLocal, bool isIndex, bool isLot)
        {
            // dlf文件
            string sDLFFile = DBAccess.EAI.ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
            // IDX
            string sIDXFile = DBAccess.EAI.ClsGlobal.ssFileSendDir + "\\GOODS.IDX";
            // 批次库存条码文件
            string sLOTFile = DBAccess.EAI.ClsGlobal.ssFileSendDir + "\\GOODS.LOT";

            // Creates the send directory when missing; on failure the error and directory are
            // logged and nothing is built or sent.
            if (!Directory.Exists(DBAccess.EAI.ClsGlobal.ssFileSendDir))
            {
                try
                {
                    Directory.CreateDirectory(DBAccess.EAI.ClsGlobal.ssFileSendDir);
                }
                catch (Exception exc)
                {
                    ShowInfo("创建目录失败");
                    Boundary.BRATANIA.ClsFormInfo.LogError(exc);
                    Boundary.BRATANIA.ClsFormInfo.LogInfo(DBAccess.EAI.ClsGlobal.ssFileSendDir);
                    return;
                }
            }

            int iret = 0;
            // When the setting is on, the selection dialog is shown first; its result is not
            // checked, so file generation follows whatever it returns.
            if (DBAccess.EAI.ClsGlobal.defaultSelectDataSetting)
            {
                Boundary.BRATANIA.FrmConSelect Aform = new Boundary.BRATANIA.FrmConSelect();
                Aform.ShowDialog();
            }
            // A positive result means the files were made, 0 means there was no data, and a
            // negative result means an error; only the positive case goes on.
            iret = this.objDataQueryControl.getGoodsFileIndex3(isLocal, sDLFFile, sIDXFile, sLOTFile);
            if (iret > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else
            {
                if (iret == 0)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.Resources.rsCreateFileError);
                }
                return;
            }

            // Pauses one second after the files are written before their lengths are read.
            Thread.Sleep(1000);

            ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);
            this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsDownloadStart;

            FileInfo file1 = new FileInfo(DBAccess.EAI.ClsGlobal.ssFileSendDir + "\\GOODS.DLF");
            FileInfo file2 = new FileInfo(DBAccess.EAI.ClsGlobal.ssFileSendDir + "\\GOODS.IDX");
            FileInfo file3 = new FileInfo(DBAccess.EAI.ClsGlobal.ssFileSendDir + "\\GOODS.LOT");

            // The index file length read here decides how long to wait before sending the index
            // further down.
            long Lenth1 = file1.Length;
            long Lenth2 = file2.Length;
            long Lenth3 = file3.Length;

            // Every later step needs the device connection; a failure was already reported by
            // AttemptConnection.
            if (!AttemptConnection())
            {
                return;
            }

            ShowInfo(BRATENO.Properties.Resources.rsDownloadStartItem);
            Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            this.Cursor = Cursors.WaitCursor;
            // A -2 result reports no data but the index and lot steps still run; other nonzero
            // results return early.
            int cmdret = Control.STK.clsDownLoadIntf.ItemDownloadCMD(sDLFFile);
            if (cmdret != 0)
            {
                if (cmdret == -2)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            else
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(500);
                downloadfile(sDLFFile);
            }

            // One specific defaultCustomer value gets an extra 2000 ms pause before the index
            // step.
            if (isIndex && DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("MIRAVIO"))
            {
                System.Threading.Thread.Sleep(2000);
            }

            // 索引文件
            if (isIndex)
            {
                // Waits longer before the index command the bigger the index file is. For example
                // a 1,500,000-byte file is above 1048576 and below 2097152, so ith becomes 3 and
                // the wait 30000 ms; a file over 3145728 bytes waits 60000 ms and an empty one
                // 2000 ms.
                int ith = 5;

                if (Lenth2 > 3145728.0)//300
                {
                    ith = 1;
                }
                else
                {
                    if (Lenth2 > 2097152.0 && Lenth2 < 3145728.0)
                    {
                        ith = 2;//200-299
                    }
                    else
                    {
                        if (Lenth2 > 1048576.0 && Lenth2 < 2097152.0)
                        {
                            ith = 3;//100-199
                        }
                        else
                        {
                            if (Lenth2 > 524288.0 && Lenth2 < 1048576.0)
                            {
                                ith = 4;//50-99
                            }
                            else
                            {

                                if (Lenth2 > 0.0)
                                {
                                    ith = 5;//1-49
                                }
                                else
                                {
                                    ith = 6;//0
                                }
                            }
                        }
                    }
                }
                // Turns the size band into a sleep time in milliseconds, reusing ith to hold it.
                switch (ith)
                {
                    case 1://300
                        ith = 60000;
                        break;
                    case 2://200-299
                        ith = 40000;
                        break;
                    case 3://100-199
                        ith = 30000;
                        break;
                    case 4://50-99
                        ith = 20000;
                        break;
                    case 5://1-49
                        ith = 5000;
                        break;
                    case 6://0
                        ith = 2000;
                        break;
                }

                ShowInfo(BRATENO.Properties.Resources.rsDownloadStartIndex);
                Application.DoEvents();
                System.Threading.Thread.Sleep(ith);
                cmdret = Control.STK.clsDownLoadIntf.IndexDownloadCMD(sIDXFile);
                if (cmdret != 0)
                {
                    if (cmdret == -2)
                    {
                        ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                    }
                    else
                    {
                        ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                    downloadfile(sIDXFile);
                }
            }

            // The lot file is sent only when isLot is set and defaultCustomer is not one specific
            // value; otherwise only the goods and index files go out.
            if (isLot && !DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("NORBETOR"))
            {
                ShowInfo(BRATENO.Properties.Resources.rsDownloadStartLot);
                Application.DoEvents();
                System.Threading.Thread.Sleep(2000);
                cmdret = Control.STK.clsDownLoadIntf.LotDownloadCMD(sLOTFile);
                if (cmdret != 0)
                {
                    if (cmdret == -2)
                    {
                        ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                    }
                    else
                    {
                        ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                    downloadfile(sLOTFile);
                }
            }
            // Reached after all requested files were handled, including files whose command
            // reported no data.
            ShowInfo(BRATENO.Properties.Resources.rsDownloadGoddsFinished);
            this.Cursor = Cursors.Default;
            this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsDownloadGoddsFinished;
            System.Windows.Forms.MessageBox.Show(BRATENO.Properties.Resources.rsDownloadGoddsFinished);
            return;
        }




        /// <summary>
        /// Sends the named file after its command was accepted; a result of 0 counts as success,
        /// and either way the outcome is only shown in the status bar, so the caller goes on.
        /// </summary>
        private void downloadfile(string filename)
        {
            if (clsDownLoadIntf.Transferfile(filename) == 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsDownloadSuccess);
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsDownloadFail);
            }
        }

        private bool hasConnected = false;

        /// <summary>
        /// Asks clsDownLoadIntf to connect while hasConnected is false; a nonzero result shows the
        /// USB-open failure and returns false.
        /// </summary>
        private bool AttemptConnection()
        {
            if (!hasConnected)
            {
                if (Control.STK.clsDownLoadIntf.AttemptConnection() != 0)
                {
                    ShowInfo(BRATENO.Properties.Resources.rsOpenUSBFail);
                    return false;
                }
                else
                {
                    ShowInfo(BRATENO.Properties.Resources.rsOpenUSBSuccess);
                }
            }

            return true;
        }
        #endregion

        #region 显示信息

        // 显示一般信息
        private bool ShowInfo(string msg)
        {
            // Replaces the status bar text; nothing is appended.
            this.toolStripStatusLabel3.Text = msg;
            return true;
        }
        #endregion 显示信息

        #region 正常读取状态

        // 设置正常读取状态
        private void setStateMode(bool isOn)
        {
            // While receiving, the receive button is disabled so a second upload cannot be started
            // from it.
            this.tsbtnReceiveUSB.Enabled = !isOn;
            this.toolStripProgressBar1.Visible = false;
            if (isOn == false)
            {
                this.toolStripStatusLabel3.Text = "ready";
            }
            else
            {
                this.toolStripStatusLabel3.Text = "start...";
            }
        }
        #endregion 正常读取状态

        #region 异常处理

        // 显示关闭窗口时的异常处理
        private bool CloseonError(Exception ex)
        {
            // Clears the start count and sets the end flag; the caller carries on after this.
            m_nStartFlag = 0;
            m_nEndFlag = 1;
            return true;
        }
        #endregion 异常处理

        #region 读取数据
        /// <summary>
        /// Reset at the start of each upload and shown in toolStripStatusLabel1 before and after
        /// the loop; insertdata adds to it.
        /// </summary>
        private int errorinsertcount = 0;  // 计数

        /// <summary>
        /// Runs a whole upload on the UI thread: connect, send the upload command, then poll for
        /// data until five seconds pass with nothing received, the run flag is cleared, or a read
        /// throws.
        /// </summary>
        private void tsmiUpUSBData_Click(object sender, EventArgs e)
        {
            errorinsertcount = 0;
            this.toolStripStatusLabel1.Text = errorinsertcount.ToString();

            receivetype = 2;
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            // A nonzero reply to the upload command shows an error and leaves before the form is
            // switched to the receiving state.
            int cmdret = clsDownLoadIntf.ItemUploadCMD();
            if (cmdret != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }

            this.threadrunflag = true;// 设置正常读取状态
            setStateMode(true);

            int i;
            i = 0;
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
            System.Byte[] szData = new System.Byte[ReadLength];
            int nBytesCount;

            System.DateTime dt = System.DateTime.Now;
            while (true)
            {
                // 临时防止界面死掉
                if (i > 200)
                {
                    // Resets the counter so messages are handled once every 201 passes.
                    i = 0;
                    Application.DoEvents();
                }

                if (this.threadrunflag == false)
                    break;

                // Stops once more than five seconds have passed since the last block with data, or
                // since the loop began. For example, with the last data at 10:00:00 the first pass
                // after 10:00:05 breaks.
                System.DateTime dt2 = System.DateTime.Now;
                dt2 = dt2.AddSeconds(-5);
                if (dt2.CompareTo(dt) > 0)
                {
                    break;
                }
                try
                {
                    // A read error is logged and ends the loop the same way a timeout does.
                    nBytesCount = clsDownLoadIntf.listener2(szData);
                }
                catch (System.Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    break;
                }
                // Only a positive count restarts the five-second window and goes to receivedata; a
                // zero read just loops again.
                if (nBytesCount > 0) // 有数据返回
                {
                    dt = System.DateTime.Now;
                    receivedata(szData, nBytesCount);
                }
                i++;
            }

            // Restores the idle state and shows the final failed-insert count.
            setStateMode(false);
            this.toolStripStatusLabel1.Text = errorinsertcount.ToString();
        }

        /// <summary>
        /// Runs the upload loop to its end, then exports the received data to a file and reports
        /// completion; the upload returns no result, so the export and message follow whatever it
        /// did.
        /// </summary>
        private void tsbtnReceiveUSB_Click(object sender, EventArgs e)
        {
            tsmiUpUSBData_Click(null, null);

            ClsCYFileOPControl objOP = new ClsCYFileOPControl();
            objOP.ExportFile(false);

            MessageBox.Show("上传完成！");

        }



        /// <summary>
        /// Sorts one block by the type code from CheckData, cast to a byte so only its low 8 bits
        /// count. Plain codes are checked first, then the code with bit 0x40 flipped, then with bit
        /// 0x80 flipped; the first switch that knows the code ends the method. For example 0x41
        /// misses the first switch and becomes 0x01 after the 0x40 flip, so it is handled as a
        /// standard scan record, while 0x83 becomes 0x03 after the 0x80 flip and is handled as a
        /// batch parameter record.
        /// </summary>
        private void receivedata(System.Byte[] data, int nBytesCount)
        {
            int ret = ClsRealTimeControl.CheckData(data, nBytesCount);

            byte cPackagetype; // 包类型
            bool isright = true;
            cPackagetype = (Byte)ret;
            switch (cPackagetype)
            {
                case 0x01:// 心跳 || 实时数据
                case 0x03:// 序列号
                case 0x04:// 载入正常
                case 0xFE:
                    break;
                case 0xFF:// 开始
                    // Counts each start packet; nothing else is done with it here.
                    m_nStartFlag++;
                    break;
                default:
                    isright = false;
                    break;
            }
            if (isright)
            {
                return;
            }

            cPackagetype = (Byte)ret;
            cPackagetype ^= 0x40;
            isright = true;
            switch (cPackagetype)
            {
                case 0x01:// 标准包
                    // AnalyseData2 is given this 4-byte buffer along with the record fields, and
                    // its bytes are then written to serialPort1; a write failure goes to
                    // CloseonError and the record is still processed.
                    byte[] scandata = new byte[4];
                    ClsScanInfo Aobj = new ClsScanInfo();
                    Aobj.nPort = DBAccess.EAI.ClsGlobal.defaultComPort;
                    bool bchecked = false;
                    bchecked = ClsRealTimeControl.AnalyseData2(data, nBytesCount, false, scandata, ref Aobj.cBarcode, ref Aobj.cBatch, ref Aobj.cProductDate,
                                    ref Aobj.cExpireDate, ref Aobj.cSelfID, ref Aobj.cBill, ref Aobj.nAmount, ref Aobj.nPrice, ref Aobj.nOrginType, ref Aobj.nChannel,
                                    ref Aobj.nSerial, ref Aobj.cOPTime, ref Aobj.cMachineNo, ref Aobj.nStartFlag, ref Aobj.nEndFlag, ref Aobj.cRemark2);
                    try
                    {
                        this.serialPort1.Write(scandata, 0, 4);
                    }
                    catch (System.Exception ex)
                    {
                        CloseonError(ex);
                    }
                    // Channels above 99 are mapped to 1 so the psLastSerial index stays below 100.
                    if (Aobj.nChannel > 99) Aobj.nChannel = 1;
                    Aobj.dtReceive = System.DateTime.Now;
                    // 如果是上一个系列号就直接跳过
                    if (psLastSerial[Aobj.nChannel].nLaseSerial == (int)Aobj.nSerial && psLastSerial[Aobj.nChannel].sOPTime == Aobj.cOPTime && !DBAccess.EAI.ClsGlobal.isDevelop)
                    {
                        break;
                    }
                    // The serial and operation time are stored before the check result is looked
                    // at, so a record that then fails the check in develop mode still counts as
                    // seen.
                    psLastSerial[Aobj.nChannel].nLaseSerial = (int)Aobj.nSerial;
                    psLastSerial[Aobj.nChannel].sOPTime = Aobj.cOPTime;

                    // In develop mode a record whose AnalyseData2 result was false is dropped;
                    // outside develop mode it is inserted regardless of that result.
                    if (!bchecked && DBAccess.EAI.ClsGlobal.isDevelop)
                    {
                        break;
                    }

                    insertdata(Aobj);

                    break;

                // These codes, after the 0x40 flip, are accepted and ignored.
                case 0x03:
                case 0x04:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                    break;

                default:
                    isright = false;
                    break;
            }

            if (isright)
            {
                return;
            }

            cPackagetype = (Byte)ret;
            cPackagetype ^= 0x80;
            isright = true;
            // 批次参数
            if (cPackagetype == 0x03)
            {
                // Batch parameter records are parsed with the flag true and tagged with port USB;
                // the bytes in scandata are not sent back on this path.
                byte[] scandata = new byte[4];
                ClsScanInfo Aobj = new ClsScanInfo();

                Aobj.nPort = "USB";
                ClsRealTimeControl.AnalyseData2(data, nBytesCount, true, scandata, ref Aobj.cBarcode, ref Aobj.cBatch, ref Aobj.cProductDate,
                                ref Aobj.cExpireDate, ref Aobj.cSelfID, ref Aobj.cBill, ref Aobj.nAmount, ref Aobj.nPrice, ref Aobj.nOrginType, ref Aobj.nChannel,
                                ref Aobj.nSerial, ref Aobj.cOPTime, ref Aobj.cMachineNo, ref Aobj.nStartFlag, ref Aobj.nEndFlag, ref Aobj.cRemark2);
                Aobj.dtReceive = System.DateTime.Now;
                if (Aobj.nChannel > 99) Aobj.nChannel = 1;
                // Same repeat test as the standard path, written the other way round: insert only
                // when the serial or operation time differs from the channel's last one, or always
                // in develop mode.
                if (psLastSerial[Aobj.nChannel].nLaseSerial != (int)Aobj.nSerial || psLastSerial[Aobj.nChannel].sOPTime != Aobj.cOPTime || DBAccess.EAI.ClsGlobal.isDevelop)
                {
                    psLastSerial[Aobj.nChannel].nLaseSerial = (int)Aobj.nSerial;
                    psLastSerial[Aobj.nChannel].sOPTime = Aobj.cOPTime;
                    insertdata(Aobj);
                }
            }
        }

        /// <summary>
        /// Checks the origin type, splits a trailing count off the barcode when configured, passes
        /// the record to objControl.update, strips NUL characters from the text fields, and stores
        /// a local copy when isLocalBackup is set. Any exception shows a save failure and returns
        /// false.
        /// </summary>
        private bool insertdata(ClsScanInfo Aobj)
        {
            try
            {
                // Origin types outside 0 to 10 are dropped without an error and return false.
                if (Aobj.nOrginType < 0 || Aobj.nOrginType > 10)
                {
                    return false;
                }

                // 本盘点机默认去掉箱数
                if (Aobj.nAmount == 1 && DBAccess.EAI.ClsGlobal.defaultNumber > 0 && Aobj.cBarcode.Replace("\r", "").Replace("\0", "").Length > (DBAccess.EAI.ClsGlobal.defaultNumber))
                {
                    // For a single-unit record, the last defaultNumber characters of the cleaned
                    // barcode are read as the count and the rest is kept as the barcode. For
                    // example with defaultNumber 3, 6901234567892012 gives barcode 6901234567892
                    // and amount 12.
                    string barcode = Aobj.cBarcode.Replace("\r", "").Replace("\0", "");
                    string id = barcode.Substring(0, barcode.Length - DBAccess.EAI.ClsGlobal.defaultNumber);
                    string no = barcode.Substring(barcode.Length - DBAccess.EAI.ClsGlobal.defaultNumber, DBAccess.EAI.ClsGlobal.defaultNumber);
                    try
                    {
                        Aobj.nAmount = Int16.Parse(no);
                        Aobj.cBarcode = id;
                    }
                    catch
                    {
                        // When the tail is not a number or exceeds the Int16 range, the amount
                        // stays 1 and the barcode is left whole, since it is replaced only after a
                        // successful parse.
                        Aobj.nAmount = 1;
                    }
                }

                // update sees the record before the NUL characters are stripped below.
                objControl.update(Aobj);

                if (Aobj.cBarcode != null)
                {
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

                if (Aobj.cBill != null)
                {
                    Aobj.cBill = Aobj.cBill.Replace("\0", "");
                }

                if (Aobj.cMachineNo.Length > 0)
                {
                    System.Byte[] machineBytes;
                    // 转单字节数组进行检验
                    machineBytes = System.Text.Encoding.Default.GetBytes(Aobj.cMachineNo);
                    if (machineBytes[0] >= ' ' || machineBytes[0] <= 127)
                    {
                        // Keeps at most the first 40 bytes of the machine number in the system
                        // default encoding.
                        Aobj.cMachineNo = System.Text.Encoding.Default.GetString(machineBytes, 0, Math.Min(40, machineBytes.Length));
                    }
                    else
                    {
                        Aobj.cMachineNo = string.Empty;
                    }
                }

                int iret = 0;

                if (iret != 0)
                {
                    Aobj.bUseFlag = "Y";
                }
                else
                {
                    Aobj.bUseFlag = "N";
                    errorinsertcount++;
                }

                // The local copy is written with the cleaned fields.
                if (DBAccess.EAI.ClsGlobal.isLocalBackup)
                    objControl.insertScanInfo(Aobj);
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowSaveFail(this, ex);
                return false;
            }
            return true;
        }

        //备用代码
        private delegate bool ShowCallback(ClsScanInfo Aobj);

       
        #endregion 读取数据

        /// <summary>
        /// Wired to toolStrip4.ItemClicked but does nothing; the download itself runs from the
        /// split button's ButtonClick.
        /// </summary>
        private void toolStrip4_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }


    }
}
