/*
 * Settings dialog that copies the static values of ClsParameterControl into its controls on load,
 * lets the user edit them, and on save writes them back and calls Savevalues. Several combo boxes
 * work as parallel lists: the visible list (skin name, used software) picks an index, and the
 * value actually stored is read at that same index from a companion list (skin file, software
 * flag, transfer-file version). The software-database checkbox drives the local-query, insert-DB
 * and local-backup checkboxes through its CheckedChanged handler. Separate buttons open dialogs
 * for the database connection, file format and 433 setup.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Configuration;
using Boundary.BRATANIA;
using Control.STK;

namespace Boundary.STK
{
    /// <summary>
    /// 参数设置窗口
    /// </summary>
    public partial class FrmTigerParameterSample : Form
    {
        /// <summary>
        /// Created lazily by getFormProcess or by the Load handler, whichever runs first; both give
        /// the same instance.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess = null;

        /// <summary>
        /// 原有的皮肤名
        /// </summary>
        public String OldSkinName;

        /// <summary>
        /// 原有使用软件
        /// </summary>
        public String OldUsedSoftware;

        /// <summary>
        /// 数据库链接返回信息
        /// </summary>
        public String info;

        /// <summary>
        /// 433初始化设置窗口体
        /// </summary>
        FrmTiger433Setup pfrmsetup = new FrmTiger433Setup();

        /// <summary>
        /// 数据库链接字符串名称
        /// </summary>
        private string connectionstringname = "connectionstring";
        /// <summary>
        /// 构造方法
        /// </summary>
        public FrmTigerParameterSample()
        {
            // Builds the controls and wires the events declared in the designer part; no values
            // are loaded until the Load event fires.
            InitializeComponent();
        }

        /// <summary>
        /// 获得窗体处理对象
        /// </summary>
        /// <returns></returns>
        public ClsFormProcess2 getFormProcess()
        {
            // The `true` flag is passed on to ClsFormProcess2 unchanged.
            if (pClsFormProcess == null)
                pClsFormProcess = new ClsFormProcess2(this, true);
            return pClsFormProcess;
        }

        /// <summary>
        /// 当窗体加载时被加载的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void FrmParameter_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
                pClsFormProcess = new ClsFormProcess2(this, true);

            // The port list must be filled before button1_Click runs. Otherwise the saved port
            // name would not be found by IndexOf and the selection would stay empty.
            FillComPort();
            // Reuses the restore handler to move the parameter values into the controls; it is
            // called with null arguments because it does not read them.
            button1_Click(null, null);

            OldSkinName = ClsParameterControl.defaultSkinName;
            // Captured after the controls are filled. On save, a change of software from this
            // value resets both file directories.
            OldUsedSoftware = ClsParameterControl.defaultUsedSoftware;

            // The file-format button is shown only for the listed customer codes, the same list
            // button2_Click uses to choose its dialog.
            btnFileFormatSet.Visible = DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA") ||
                                       DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO") ||
                                       DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2") ||
                                       DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO3") ||
                                       DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA") ||
                                       DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC") ||
                                       DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX");

            // For system numbers 757 and 737 the port selector, its label and the 433 setup button
            // are hidden. Their values are still read and saved.
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("757") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("737"))
            {
                label1.Visible = false;
                cmbdefaultComPort.Visible = false;
                btnSetup.Visible = false;
            }

            // Cleared on each load so the caller only sees a message set by btnSetDBString_Click
            // during this showing.
            info = string.Empty;
        }

        /// <summary>
        /// 填充串口
        /// </summary>
        private void FillComPort()
        {
            cmbdefaultComPort.Items.Clear();
            String[] ports = SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
            {
                cmbdefaultComPort.Items.Add(ports[i]);
            }
            // With exactly one port the port is preselected. With none or several, the user must
            // choose and the selection may stay empty.
            if (cmbdefaultComPort.Items.Count == 1)
                cmbdefaultComPort.SelectedIndex = 0;
        }

        /// <summary>
        /// 当单击[保存]时被执行的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void button4_Click(object sender, EventArgs e)
        {
            // Forces the software-database box on before reading any control. If it was off, its
            // handler also unchecks local query and checks insert DB, so those values are saved as
            // well.
            ckbisInsertSoftwareDB.Checked = true;
            ClsParameterControl.Freshvalues();
            ClsParameterControl.isLocalBackup = ckbisLocalBackup.Checked;
            ClsParameterControl.isOutputCursorKey = ckbisOutputCursorKey.Checked;
            ClsParameterControl.isAutoRunOnStart = ckbisAutoRunOnStart.Checked;
            ClsParameterControl.isBarcodeRepeat = ckbisBarcodeRepeat.Checked;

            ClsParameterControl.defaultComPort = cmbdefaultComPort.Text;
            ClsParameterControl.defaultInterfaceType = cmbdefaultInterfaceType.Text;

            if (cmbdefaultSkinName.SelectedIndex == -1)
                cmbdefaultSkinName.SelectedIndex = 0;
            // Skin name and skin file are parallel lists: selecting name index 2 stores the item
            // at index 2 of the file list. An empty selection falls back to index 0.
            ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[cmbdefaultSkinName.SelectedIndex].ToString();

            // Bluetooth is stored as 0 and 433 as 1. The barcode-number option is likewise 0 and
            // plain barcode 1; button1_Click maps them back the same way.
            ClsParameterControl.defaultComType = rdbBluetooth.Checked ? 0 : 1;
            ClsParameterControl.defaultOutputCursorKeyType = rdnBarcodeNum.Checked ? 0 : 1;

            if (cmbdefaultUsedSoftware.SelectedIndex == -1)
                cmbdefaultUsedSoftware.SelectedIndex = 0;
            ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
            ClsParameterControl.isInsertSoftwareDB = ckbisInsertSoftwareDB.Checked;

            // Stores the raw index, which is -1 when nothing is selected.
            ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;
            ClsParameterControl.hasNumberDigit = ckbhasNumberDigit.Checked;

            // The transfer-file list is indexed by the used-software selection, not by its own.
            // Each item must read "version;integer": the part before ';' becomes
            // defaultTransFileVer and the part after is parsed into defaultConnection. An item
            // without ';' or without an integer after it makes this step throw.
            string[] TransFileVers = cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Split(';');
            ClsParameterControl.defaultTransFileVer = TransFileVers[0];
            ClsParameterControl.defaultConnection = int.Parse(TransFileVers[1]);

            ClsParameterControl.isLocalQuery = ckbisLocalQuery.Checked;
            ClsParameterControl.isInsertDB = ckbInsertDB.Checked;

            // Directories are reset when empty or when the software changed since load. For
            // example, a config path "D:\cfg" and software "ABC" give "D:\cfg\ABC".
            if (ClsParameterControl.ssFileSaveDir.Length == 0 || OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
                ClsParameterControl.ssFileSaveDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
            if (ClsParameterControl.ssFileSendDir.Length == 0 || OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
                ClsParameterControl.ssFileSendDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;

            // Only Savevalues is guarded. On failure a message is shown and the method returns
            // without setting DialogResult, so the form stays open; the finally block still
            // restores the cursor.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ClsParameterControl.Savevalues();
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowSaveFail(this, ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // Runs only after a successful save. Setting DialogResult to OK then ends a modal
            // ShowDialog with OK.
            ClsParameterControl.FreshGlobalValues();
            this.DialogResult = DialogResult.OK;
            ClsFormInfo.ShowEditSuccess(this);
        }

        /// <summary>
        /// 当单击[关闭]时被执行的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 当单击[恢复初始设置]时被执行的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Reloads the parameter values through initValues and mirrors each one into its
            // control. A value missing from a list makes IndexOf return -1, which clears that
            // selection.
            ClsParameterControl.initValues();

            ckbisOutputCursorKey.Checked = ClsParameterControl.isOutputCursorKey;
            ckbisAutoRunOnStart.Checked = ClsParameterControl.isAutoRunOnStart;
            ckbisBarcodeRepeat.Checked = ClsParameterControl.isBarcodeRepeat;

            cmbdefaultInterfaceType.SelectedIndex = cmbdefaultInterfaceType.Items.IndexOf(ClsParameterControl.defaultInterfaceType);
            cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(ClsParameterControl.defaultComPort);
            cmbdefaultSkinName.SelectedIndex = cmbdefaultSkinFile.Items.IndexOf(ClsParameterControl.defaultSkinName);
            int usedSoftwareIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(ClsParameterControl.defaultUsedSoftware);
            // The flag list can hold more entries than the software list. A flag index past the
            // end of the visible list becomes -1 instead of throwing.
            cmbdefaultUsedSoftware.SelectedIndex = usedSoftwareIndex < cmbdefaultUsedSoftware.Items.Count ? usedSoftwareIndex : -1;
            // Called explicitly so the connection button text matches the selection even when
            // SelectedIndex did not change and no event was raised.
            cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);

            ckbisInsertSoftwareDB.Checked = ClsParameterControl.isInsertSoftwareDB;
            ckbisLocalBackup.Checked = ClsParameterControl.isLocalBackup;

            if (ClsParameterControl.defaultComType == 0)
                rdbBluetooth.Checked = true;
            else
                rdb433.Checked = true;

            if (ClsParameterControl.defaultOutputCursorKeyType == 0)
                rdnBarcodeNum.Checked = true;
            else
                rdnBarcode.Checked = true;

            // The stored number must be -1 or a valid item index, or setting SelectedIndex throws.
            cmbdefaultNumber.SelectedIndex = ClsParameterControl.defaultNumber;
            ckbhasNumberDigit.Checked = ClsParameterControl.hasNumberDigit;

            ckbisLocalQuery.Checked = ClsParameterControl.isLocalQuery;
            ckbInsertDB.Checked = ClsParameterControl.isInsertDB;

            // Order matters here. If the saved flag was false, this change fires the handler
            // again, which unchecks local query and checks insert DB, overriding the values set
            // just above. If it was already true, no event fires and those values stand.
            ckbisInsertSoftwareDB.Checked = true;
        }

        /// <summary>
        /// 当[是否输出快捷键]更改时被执行的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
        {
            // The two barcode output options are only editable while cursor-key output is enabled.
            groupBox2.Enabled = ckbisOutputCursorKey.Checked;
        }

        /// <summary>
        /// 当[是否本地备份]更改时被执行的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            // The barcode-repeat option is only editable while local backup is on.
            ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
        }

        /// <summary>
        /// 当单击[数据库联接字符]时被执行的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            // Needs a flag of at least three characters, or Substring throws.
            if (cmbdefaultUsedSoftware.SelectedIndex < 0)
                return;
            // The flag is taken from the companion list at the selected software's index.
            string DBtype = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();

            string enString = string.Empty;
            // The stored connection string is decrypted before the type check, even though the
            // result is used only for non-WEB flags.
            enString = DBAccess.EAI.ClsEncryption.Decrypt(ConfigurationManager.AppSettings[connectionstringname]);
            // Flags starting with "WEB" skip the whole database dialog; only other flags open it.
            if (!DBtype.Substring(0, 3).Equals("WEB"))
            {
                if (enString != null && enString.Trim().Length > 0)
                {
                    // When a connection string already exists, the user must confirm before it is
                    // replaced; declining leaves info set to the cancel message.
                    if (ClsFormInfo.ShowConfirm(this, BRATENO.Properties.CommResource.rsConnected) != DialogResult.OK)
                    {
                        info = "取消设置";
                        return;
                    }
                    else
                    {
                        // Only an OK result from the connection dialog creates a new
                        // ClsDataConnect in the global slot.
                        FrmTigerDBConnect pForm = new FrmTigerDBConnect();
                        if (pForm.ShowDialog() == DialogResult.OK)
                            DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect();
                        else
                            info = "取消设置";
                    }
                }
                else
                {
                    FrmTigerDBConnect pForm = new FrmTigerDBConnect();
                    if (pForm.ShowDialog() == DialogResult.OK)
                        DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect();
                    else
                        info = "取消设置";
                }

                // The outcome is judged by the global connection object and its opstate flag, so
                // info ends as the success or failure message in both branches.
                if (DBAccess.EAI.ClsGlobal.objDataConnect == null || !DBAccess.EAI.ClsGlobal.objDataConnect.opstate)
                {
                    info = BRATENO.Properties.Resources.rsConnectDBFail;
                }
                else
                {
                    info = BRATENO.Properties.Resources.rsConnectDBSuccess;
                }
            }
        }

        /// <summary>
        /// 当[数据库软件类型]更改时被执行的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex >= 0)
            {
                // Only the button caption depends on the flag; the "WEB" prefix test matches the
                // one in btnSetDBString_Click.
                if (cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0, 3).Equals("WEB"))
                {
                    btnSetDBString.Text = BRATENO.Properties.Resources.rsWebConnect;
                }
                else
                {
                    btnSetDBString.Text = BRATENO.Properties.Resources.rsDBConnect;
                }
            }
        }

        /// <summary>
        /// 当单击[文件格式设置]时被执行的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Customers in this list get the directory-based file dialog; all others get
            // FrmParameterFile2. Both are shown modally and their results are not read.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA") ||
                DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO") ||
                DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA") ||
                DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC") ||
                DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2") ||
                DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO3") ||
                DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
            {
                FrmParameterFileDir pForm = new FrmParameterFileDir();
                pForm.ShowDialog();
            }
            else
            {
                FrmParameterFile2 pForm = new FrmParameterFile2();
                pForm.ShowDialog();
            }
        }

        /// <summary>
        /// 当单击[初始化设置]时被执行的方法
        /// </summary>
        /// <param name="sender">事件的发送方对象</param>
        /// <param name="e">事件的参数</param>
        private void btnSetup_Click(object sender, EventArgs e)
        {

            // The setup form is created once with this form and reused for every click, so its
            // state carries over between showings.
            if (pfrmsetup != null)
            {
                pfrmsetup.ShowDialog();
            }
        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void cmbdefaultNumber_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        //插入软件数据库
        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
            // Turning software-database inserts on disables local query and enables insert DB.
            // Turning them off forces local query and local backup on and insert DB off.
            if (ckbisInsertSoftwareDB.Checked)
            {
                ckbisLocalQuery.Checked = false;
                ckbInsertDB.Checked = true;
            }
            else
            {
                ckbisLocalQuery.Checked = true;
                ckbisLocalBackup.Checked = true;
                ckbInsertDB.Checked = false;
            }
        }

        private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps insert DB unchecked while software-database inserts are off. Re-entering this
            // handler after the uncheck does nothing further, because the box is then already
            // false.
            if (!ckbisInsertSoftwareDB.Checked)
                ckbInsertDB.Checked = false;
        }

        //获取端口
        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {
            // The port list is rebuilt each time the box gets focus, so newly attached ports
            // appear. The previous choice is kept when its name is still present.
            string currentPort = cmbdefaultComPort.Text;
            FillComPort();
            // If the old port is gone, the selection left by FillComPort remains: the single port
            // when exactly one exists, otherwise none.
            if (cmbdefaultComPort.Items.IndexOf(currentPort) >= 0)
                cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(currentPort);
        }
    }
}
