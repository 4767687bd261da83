using System;
using System.Configuration;
using System.IO.Ports;
using System.Windows.Forms;
using Boundary.BRATANIA;
using BRATENO.Properties;
using Control.STK;

namespace Boundary.STK
{
    /// <summary>
    /// 参数设置窗口（ACTSISS 版本，主窗口的[系统设置]打开）：串口、本地备份、输出到光标位置、开机运行、
    /// 条码重复、皮肤、业务软件及其数据库连接（FrmACTBIZDBConnect）、条码末尾数量位数、本地查询与写入业务数据库。
    /// 保存时写入参数文件并刷新全局参数，以 OK 关闭。
    /// </summary>
    public partial class FrmACTParameterSample : Form
    {
        private ClsFormProcess2 pClsFormProcess;

        /// <summary>
        /// 数据库链接字符串名称
        /// </summary>
        private string connectionstringname = "connectionstring";

        /// <summary>
        /// 原有的皮肤名（打开窗口时保存的值，调用方据此判断是否重新加载皮肤）
        /// </summary>
        public string OldSkinName;

        /// <summary>
        /// 原有使用软件
        /// </summary>
        public string OldUsedSoftware;

        /// <summary>
        /// 构造方法
        /// </summary>
        public FrmACTParameterSample()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获得窗体处理对象
        /// </summary>
        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            return pClsFormProcess;
        }

        /// <summary>
        /// 当窗体加载时被执行的方法
        /// </summary>
        private void FrmParameter_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            // Ports are listed first, so the stored port can be found among them.
            FillComPort();
            button1_Click(null, null);

            // Captured after the stored values are loaded; saving compares the software with it.
            OldSkinName = ClsParameterControl.defaultSkinName;
            OldUsedSoftware = ClsParameterControl.defaultUsedSoftware;

            // For these system numbers the port and 433 setup controls are hidden.
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("757") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("737"))
            {
                label1.Visible = false;
                cmbdefaultComPort.Visible = false;
                btnSetup.Visible = false;
            }
        }

        /// <summary>
        /// 填充串口
        /// </summary>
        private void FillComPort()
        {
            cmbdefaultComPort.Items.Clear();
            string[] portnames = SerialPort.GetPortNames();
            for (int i = 0; i < portnames.Length; i++)
            {
                cmbdefaultComPort.Items.Add(portnames[i]);
            }
            // A single port is selected automatically; with none or several, nothing is selected.
            if (cmbdefaultComPort.Items.Count == 1)
            {
                cmbdefaultComPort.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 当单击[保存]时被执行的方法
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            ClsParameterControl.Freshvalues();
            ClsParameterControl.isLocalBackup = ckbisLocalBackup.Checked;
            ClsParameterControl.isOutputCursorKey = ckbisOutputCursorKey.Checked;
            ClsParameterControl.isAutoRunOnStart = ckbisAutoRunOnStart.Checked;
            ClsParameterControl.isBarcodeRepeat = ckbisBarcodeRepeat.Checked;
            ClsParameterControl.defaultComPort = cmbdefaultComPort.Text;

            // With no selection the first entry is saved. The skin name list shows the choices
            // and cmbdefaultSkinFile holds the stored values at the same index.
            if (cmbdefaultSkinName.SelectedIndex == -1)
            {
                cmbdefaultSkinName.SelectedIndex = 0;
            }
            ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[cmbdefaultSkinName.SelectedIndex].ToString();
            ClsParameterControl.defaultOutputCursorKeyType = rdnBarcodeNum.Checked ? 0 : 1;

            // The stored software is the flag at the index of the shown software.
            if (cmbdefaultUsedSoftware.SelectedIndex == -1)
            {
                cmbdefaultUsedSoftware.SelectedIndex = 0;
            }
            ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
            ClsParameterControl.isInsertSoftwareDB = ckbisInsertSoftwareDB.Checked;
            ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;
            ClsParameterControl.isLocalQuery = ckbisLocalQuery.Checked;
            ClsParameterControl.isInsertDB = ckbInsertDB.Checked;

            // The directories move to xmlConfigPath\<software> when empty or when the software
            // changed since the dialog opened.
            if (ClsParameterControl.ssFileSaveDir.Length == 0 || OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
            {
                ClsParameterControl.ssFileSaveDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
            }
            if (ClsParameterControl.ssFileSendDir.Length == 0 || OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
            {
                ClsParameterControl.ssFileSendDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
            }

            // On a failed save the dialog stays open, DialogResult is not set and the global
            // values are not refreshed.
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
            ClsParameterControl.FreshGlobalValues();
            // Setting DialogResult closes the modal form once this handler returns.
            this.DialogResult = DialogResult.OK;
            ClsFormInfo.ShowEditSuccess(this);
        }

        /// <summary>
        /// 当单击[关闭]时被执行的方法
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 当单击[恢复初始设置]时被执行的方法：重新读取参数文件并显示
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ClsParameterControl.initValues();

            ckbisOutputCursorKey.Checked = ClsParameterControl.isOutputCursorKey;
            ckbisAutoRunOnStart.Checked = ClsParameterControl.isAutoRunOnStart;
            ckbisBarcodeRepeat.Checked = ClsParameterControl.isBarcodeRepeat;

            // IndexOf gives -1 for a value not in the list, which leaves the box empty.
            cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(ClsParameterControl.defaultComPort);
            cmbdefaultSkinName.SelectedIndex = cmbdefaultSkinFile.Items.IndexOf(ClsParameterControl.defaultSkinName);
            cmbdefaultUsedSoftware.SelectedIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(ClsParameterControl.defaultUsedSoftware);
            // Called directly: an unchanged index raises no event, and the button text must
            // still follow the selection.
            cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);

            // Its handler overwrites local query, backup and insert, so those are set after it.
            ckbisInsertSoftwareDB.Checked = ClsParameterControl.isInsertSoftwareDB;
            ckbisLocalBackup.Checked = ClsParameterControl.isLocalBackup;

            if (ClsParameterControl.defaultOutputCursorKeyType == 0)
            {
                rdnBarcodeNum.Checked = true;
            }
            else
            {
                rdnBarcode.Checked = true;
            }

            // A stored number outside the list shows no selection.
            cmbdefaultNumber.SelectedIndex = ClsParameterControl.defaultNumber >= 0 && ClsParameterControl.defaultNumber < cmbdefaultNumber.Items.Count
                ? ClsParameterControl.defaultNumber : -1;
            ckbisLocalQuery.Checked = ClsParameterControl.isLocalQuery;
            ckbInsertDB.Checked = ClsParameterControl.isInsertDB;

            // The dependent controls follow their boxes even when a box kept its value and raised
            // no event.
            groupBox2.Enabled = ckbisOutputCursorKey.Checked;
            ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
        }

        private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
        {
            groupBox2.Enabled = ckbisOutputCursorKey.Checked;
        }

        private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            // Barcode repeat is only editable while local backup is on.
            ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
        }

        /// <summary>
        /// 当单击[数据库连接]时被执行的方法：打开业务数据库连接设置窗口，然后按保存的连接串重新连接
        /// </summary>
        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex < 0)
            {
                return;
            }
            string strServerFlag = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
            string databasestr = DBAccess.EAI.ClsEncryption.Decrypt(ConfigurationManager.AppSettings[connectionstringname]);

            // Web-service flags open no database dialog.
            if (strServerFlag.StartsWith("WEB"))
            {
                return;
            }
            // An existing connection string is replaced only after the user confirms.
            if (databasestr != null && databasestr.Trim().Length > 0
                && ClsFormInfo.ShowConfirm(this, CommResource.rsConnected) != DialogResult.OK)
            {
                return;
            }
            // The global connection is rebuilt from the saved string only when a new one was saved.
            FrmACTBIZDBConnect frmDBConnect = new FrmACTBIZDBConnect();
            if (frmDBConnect.ShowDialog() == DialogResult.OK)
            {
                DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect();
            }
        }

        private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex < 0)
            {
                return;
            }
            if (cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().StartsWith("WEB"))
            {
                btnSetDBString.Text = Resources.rsWebConnect;
            }
            else
            {
                btnSetDBString.Text = Resources.rsDBConnect;
            }
        }

        /// <summary>
        /// 当单击[433设置]时被执行的方法
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            Frm433Setup frmSetup433 = new Frm433Setup();
            frmSetup433.ShowDialog();
        }

        /// <summary>
        /// Writing to the business database turns local query off and insert on; turning it off
        /// forces local query and backup on and insert off.
        /// </summary>
        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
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
            // Insert can stay checked only while writing to the business database is on.
            if (!ckbisInsertSoftwareDB.Checked)
            {
                ckbInsertDB.Checked = false;
            }
        }

        /// <summary>
        /// The list is rebuilt on each entry, so ports attached after loading appear.
        /// </summary>
        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {
            FillComPort();
        }
    }
}
