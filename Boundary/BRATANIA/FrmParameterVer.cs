/*
 * Loads stored parameters from ClsParameterControl into the form's controls, lets the user edit
 * them, and writes them back. On load, the COM port and software version lists are filled first,
 * and then button1_Click copies the stored values into the controls. button4_Click reads the
 * controls back, saves them with Savevalues and SaveConnection, refreshes the globals, and either
 * opens the global data connection or points it at the new connection string. Several combo boxes
 * are parallel lists: the index chosen in cmbdefaultSkinName picks the entry in
 * cmbdefaultSkinFile, and the index chosen in cmbdefaultUsedSoftware picks the entries in
 * cmbdefaultUsedSoftwareFlag and cmbdefaultTransFileVer. The checkbox and radio handlers keep the
 * database options consistent with each other.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Control;
using DBAccess.EAI;
using Control.STK;
namespace Boundary.BRATANIA
{
    public partial class FrmParameterVer : Form
    {
        /// <summary>
        /// Created lazily by either getFormProcess or FrmParameter_Load, with the same arguments,
        /// so whichever runs first creates it and later callers share that instance.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;
        /// <summary>
        /// Becomes defaultUsedSoftware on save; it is set by Load, by SetUseSoftware, or by a
        /// selection change in cmbdefaultUsedSoftware.
        /// </summary>
        private string SetUseSoftwareFlag = string.Empty;

        /// <summary>
        /// Captured in Load right after the restore, so these hold the stored values from before
        /// the user made any edits.
        /// </summary>
        public string OldSkinName;
        public string OldUsedSoftware;
        
        public FrmParameterVer()
        {
            InitializeComponent();
        }
        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
                pClsFormProcess = new ClsFormProcess2(this, true);
            return pClsFormProcess;
        }

        /// <summary>
        /// Both lists must be filled before button1_Click runs, because the restore finds the
        /// stored port and software version by IndexOf in these lists.
        /// </summary>
        private void FrmParameter_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
                pClsFormProcess = new ClsFormProcess2(this, true);

            FillComPort();

            FillComBox(cmbSoftVer, ClsSoftwareRegControl.getSoftVer(), 1);
            
            button1_Click(null, null);

            this.OldSkinName = ClsParameterControl.defaultSkinName;
            this.OldUsedSoftware = ClsParameterControl.defaultUsedSoftware;

            // This runs after the restore has already set the flag through
            // cmbdefaultUsedSoftware_SelectedIndexChanged, so the customer default replaces that
            // value.
            this.SetUseSoftwareFlag = ClsGlobal.defaultCustomerDefault;

            if (ClsGlobal.defaultSystemNo.Equals("757")
                || ClsGlobal.defaultSystemNo.Equals("737"))
            {
                this.label1.Visible = false;
                this.cmbdefaultComPort.Visible = false;
                this.btnSetup.Visible = false;
            }//商船不需要串口和433配置
        }

        #region Private Methods

        /// <summary>
        /// A value set before the form loads is replaced in FrmParameter_Load, so this only takes
        /// effect when called after Load.
        /// </summary>
        public void SetUseSoftware(string softflag)
        {
            this.SetUseSoftwareFlag = softflag;
        }
        private Form Frm433Setup;
        /// <summary>
        /// btnSetup does nothing until a form is supplied here.
        /// </summary>
        public void set433SetupForm(Form frmsetup)
        {
            Frm433Setup = frmsetup;
        }

        /// <summary>
        /// 加载串口
        /// </summary>
        private void FillComPort()
        {
            // Clearing the list also clears the selection; a port is auto-selected only when
            // exactly one is found, so with zero or several ports nothing is selected.
            cmbdefaultComPort.Items.Clear();
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
            {
                cmbdefaultComPort.Items.Add(ports[i]);
            }
            if (cmbdefaultComPort.Items.Count == 1)
            {
                cmbdefaultComPort.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 在组合框中加载数据表指定列的内容
        /// </summary>
        /// <param name="comFill"></param>
        /// <param name="dt"></param>
        /// <param name="index"></param>
        private void FillComBox(ComboBox comFill, DataTable dt, int index)
        {
            // The previous text is remembered so it can be selected again after the refill; for
            // example, if it was "X" and "X" is no longer listed, the first item is chosen, and an
            // empty table leaves the index at -1.
            string currentSelectText = comFill.Text.ToString().Trim();
            comFill.Items.Clear();

            string SkinName;
            foreach (DataRow dr in dt.Rows)
            {
                SkinName = dr[index].ToString().Trim();
                comFill.Items.Add(SkinName);
            }

            //重新定位之前选中的皮肤
            if (string.Compare(currentSelectText, string.Empty) == 0)
                currentSelectText = "*";
            comFill.SelectedIndex = comFill.Items.IndexOf(currentSelectText);

            if (comFill.SelectedIndex == -1 && comFill.Items.Count > 0)
            {
                comFill.SelectedIndex = 0;
            }

        }
        #endregion Private Methods

        #region 保存

        /// <summary>
        /// Fields this form does not set, such as the two directories checked below, keep whatever
        /// Freshvalues loaded.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            //赋缺省值
            ClsParameterControl.Freshvalues();

            //纪录新信息
            ClsParameterControl.isLocalBackup = this.ckbisLocalBackup.Checked;
            ClsParameterControl.isOutputCursorKey = this.ckbisOutputCursorKey.Checked;
            ClsParameterControl.isAutoRunOnStart = this.ckbisAutoRunOnStart.Checked;
            ClsParameterControl.isBarcodeRepeat = this.ckbisBarcodeRepeat.Checked;
            ClsParameterControl.defaultComPort = this.cmbdefaultComPort.Text;
            ClsParameterControl.defaultInterfaceType = this.cmbdefaultInterfaceType.Text;
            // The skin file is read from cmbdefaultSkinFile at the same index as
            // cmbdefaultSkinName, so both lists must keep the same length and order.
            if (cmbdefaultSkinName.SelectedIndex == -1)
            {
                cmbdefaultSkinName.SelectedIndex = 0;
            }
            ClsParameterControl.defaultSkinName = this.cmbdefaultSkinFile.Items[cmbdefaultSkinName.SelectedIndex].ToString();
            // 0 means rdbVer and 1 means the database connection; button1_Click maps these values
            // back to the radio buttons the same way.
            ClsParameterControl.defaultComType = this.rdbVer.Checked ? 0 : 1;
            ClsParameterControl.defaultOutputCursorKeyType = this.rdnBarcodeNum.Checked ? 0 : 1;

            // Changing the index from -1 to 0 raises SelectedIndexChanged, which updates
            // SetUseSoftwareFlag before the next line reads it.
            if (cmbdefaultUsedSoftware.SelectedIndex == -1)
            {
                cmbdefaultUsedSoftware.SelectedIndex = 0;
            }
            ClsParameterControl.defaultUsedSoftware = this.SetUseSoftwareFlag;//套装所使用的软件

            ClsParameterControl.isInsertSoftwareDB = this.ckbisInsertSoftwareDB.Checked;

            //数值
            ClsParameterControl.defaultNumber = this.cmbdefaultNumber.SelectedIndex;
            ClsParameterControl.hasNumberDigit = this.ckbhasNumberDigit.Checked;

            //传输文件版本
            string[] trans = this.cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Split(';');
            // Each entry must hold two parts separated by ';', with an integer second part;
            // otherwise indexing trans[1] or int.Parse throws before anything is saved.
            ClsParameterControl.defaultTransFileVer = trans[0];

            //传输文件格式
            ClsParameterControl.defaultConnection = int.Parse(trans[1]);

            ClsParameterControl.isLocalQuery = this.ckbisLocalQuery.Checked;

            ClsParameterControl.isInsertDB = this.ckbInsertDB.Checked;

            ClsParameterControl.defaultSelectDataSetting = ckbSelectDataSetting.Checked;

            //文件发送目录和保存目录
            if (ClsParameterControl.ssFileSaveDir.Length == 0
                || OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
                ClsParameterControl.ssFileSaveDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
            // Both directories are reset to xmlConfigPath plus the software name when they are
            // empty or when the software differs from the value captured at load; for example, old
            // "A" and new "B" make both directories end in "\B".
            if (ClsParameterControl.ssFileSendDir.Length == 0
                || OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
                ClsParameterControl.ssFileSendDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;

            //Sql数据库连接
            if (gpbConnect.Enabled)
            {
                // gpbConnect is enabled only when ckbisInsertSoftwareDB is checked and rdbVer is
                // chosen; the password is trimmed in the box and stored encrypted.
                ClsParameterControl.connectionsoftname = cmbSoftVer.Text;
                txtPassword.Text = txtPassword.Text.Trim();
                ClsParameterControl.connectionsoftPass = ClsEncryption.Encrypt(txtPassword.Text);
            }
            // Built from the plain text in the password box, before the save begins.
            string con = getconnection();
            try
            {
                // On failure the method returns without setting DialogResult, so a modal dialog
                // stays open and the globals are not refreshed.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                ClsParameterControl.Savevalues();

                if (gpbConnect.Enabled)
                {
                    ClsParameterControl.SaveConnection(con);//保存账号密码
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowSaveFail(this, ex);
                return;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            // The global connection is created and opened only on first use; after that the
            // existing object is given the new string.
            ClsParameterControl.FreshGlobalValues();
            if (gpbConnect.Enabled)
            {
                if (ClsGlobal.objDataConnect == null)
                {
                    ClsGlobal.objDataConnect = new ClsDataConnect(con);
                    ClsGlobal.objDataConnect.OpenConnection();
                }
                else
                    ClsGlobal.objDataConnect.XMLDataConnect(con);
            }
            // With ShowDialog, setting DialogResult to OK closes the form.
            this.DialogResult = DialogResult.OK;
            ClsFormInfo.ShowEditSuccess(this);
        }

        #endregion 保存

        #region 退出

        /// <summary>
        /// The designer also sets this button's DialogResult to Cancel.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion 退出

        #region 恢复

        /// <summary>
        /// IndexOf returns -1 for a stored value that is not listed, so that combo box is left with
        /// no selection.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //赋缺省值
            ClsParameterControl.Freshvalues();

            this.ckbisOutputCursorKey.Checked = ClsParameterControl.isOutputCursorKey;
            this.ckbisAutoRunOnStart.Checked = ClsParameterControl.isAutoRunOnStart;
            this.ckbisBarcodeRepeat.Checked = ClsParameterControl.isBarcodeRepeat;
            this.cmbdefaultInterfaceType.SelectedIndex = this.cmbdefaultInterfaceType.Items.IndexOf(ClsParameterControl.defaultInterfaceType);
            this.cmbdefaultComPort.SelectedIndex = this.cmbdefaultComPort.Items.IndexOf(ClsParameterControl.defaultComPort);
            this.cmbdefaultSkinName.SelectedIndex = this.cmbdefaultSkinFile.Items.IndexOf(ClsParameterControl.defaultSkinName);
            // The flag list can hold more entries than cmbdefaultUsedSoftware; for example, a flag
            // found at index 2 with only one software item gives -1 instead of an out-of-range
            // index.
            int usedSoftwareIndex = this.cmbdefaultUsedSoftwareFlag.Items.IndexOf(ClsParameterControl.defaultUsedSoftware);
            this.cmbdefaultUsedSoftware.SelectedIndex = usedSoftwareIndex < cmbdefaultUsedSoftware.Items.Count ? usedSoftwareIndex : -1;
            // Called directly because setting the same index again raises no event; the handler
            // ignores -1.
            cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);
            this.ckbisInsertSoftwareDB.Checked = ClsParameterControl.isInsertSoftwareDB;
            this.ckbisLocalBackup.Checked = ClsParameterControl.isLocalBackup;
            // Checking one radio button unchecks the other, which raises
            // rdbDBConnect_CheckedChanged and updates the enabled state.
            if (ClsParameterControl.defaultComType == 0)
                this.rdbVer.Checked = true;
            else
                this.rdbDBConnect.Checked = true;
            if (ClsParameterControl.defaultOutputCursorKeyType == 0)
                this.rdnBarcodeNum.Checked = true;
            else
                this.rdnBarcode.Checked = true;
            //数值
            this.cmbdefaultNumber.SelectedIndex = ClsParameterControl.defaultNumber;
            this.ckbhasNumberDigit.Checked = ClsParameterControl.hasNumberDigit;

            this.ckbisLocalQuery.Checked = ClsParameterControl.isLocalQuery;
            this.ckbInsertDB.Checked = ClsParameterControl.isInsertDB;
            this.ckbSelectDataSetting.Checked = ClsParameterControl.defaultSelectDataSetting;
            this.cmbSoftVer.SelectedIndex = cmbSoftVer.Items.IndexOf(ClsParameterControl.connectionsoftname);
            // The final handler call reapplies the enable and forcing rules even if the checkbox
            // did not change; when ckbisInsertSoftwareDB is unchecked, it overrides the local
            // query, local backup and insert-DB values restored above.
            this.txtPassword.Text = ClsEncryption.Decrypt(ClsParameterControl.connectionsoftPass);
            this.ischangesoftconnect = false;
            ckbisInsertSoftwareDB_CheckedChanged(null, null);
        }

        private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
        {
            // The barcode radio buttons can be edited only while cursor-key output is checked.
            this.groupBox2.Enabled = this.ckbisOutputCursorKey.Checked;
        }

        #endregion 恢复

        private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            // Barcode repeat can be edited only while local backup is checked.
            ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
        }

        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            // The dialog's result is not read here.
            FrmDBConnect frmDBConnect_Dialog = new FrmDBConnect();
            frmDBConnect_Dialog.ShowDialog();
        }

        private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex < 0)
                return;

            // The flag is taken from cmbdefaultUsedSoftwareFlag at the same index as the chosen
            // software.
            this.SetUseSoftwareFlag = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {
            if (Frm433Setup != null)
                Frm433Setup.ShowDialog();
        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void cmbdefaultNumber_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        private bool ischangesoftconnect = false;

        /// <summary>
        /// Unchecking forces local query and local backup on and insert-DB off; checking only
        /// clears local query. The last two lines pick between the version/password group and the
        /// connection-string button.
        /// </summary>
        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbisInsertSoftwareDB.Checked)
            {
                ckbisLocalQuery.Checked = false;
            }
            else
            {
                ckbisLocalQuery.Checked = true;
                ckbisLocalBackup.Checked = true;
                ckbInsertDB.Checked = false;
            }
            gpbConnect.Enabled = ckbisInsertSoftwareDB.Checked && rdbVer.Checked;
            btnSetDBString.Enabled = ckbisInsertSoftwareDB.Checked && rdbDBConnect.Checked;
        }

        private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
        {
            // ckbInsertDB cannot stay checked while ckbisInsertSoftwareDB is unchecked; unchecking
            // it here raises this handler again, which then does nothing.
            if (!ckbisInsertSoftwareDB.Checked)
            {
                ckbInsertDB.Checked = false;
            }
        }

        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {
            // Refilling on focus picks up ports added after Load, and it keeps the current choice
            // while that port is still listed.
            string currentPort = cmbdefaultComPort.Text;
            FillComPort();
            if (cmbdefaultComPort.Items.IndexOf(currentPort) >= 0)
                cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(currentPort);
        }

        private string getconnection()
        {
            string SoftVer = string.Empty;
            string SoftA = string.Empty;
            string SoftB = string.Empty;
            string SoftC = string.Empty;
            string SoftPass = string.Empty;
            // The key values for the chosen software version come back through the ref arguments;
            // the password is passed only when the box is not empty.
            ClsSoftwareRegControl.GetKeyValue(cmbSoftVer.Text, ref SoftVer, ref SoftA, ref SoftB, ref SoftC);
            if (SoftA.Length == 0 || SoftB.Length == 0)
                this.txtPassword.Text = this.txtPassword.Text.Trim();
            if (this.txtPassword.Text.Length > 0)
                SoftPass = txtPassword.Text;
            return ClsSoftwareRegControl.Connectionstr(SoftVer, SoftA, SoftB, SoftC, SoftPass);
        }

        private void btnFileFormatSet_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only tests the connection: it opens and closes oleDbConnection1 with the built string
        /// and reports the result, without saving anything.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            string connectionString = getconnection();
            if(oleDbConnection1.State != ConnectionState.Closed)
                oleDbConnection1.Close();
            try
            {
                oleDbConnection1.ConnectionString = connectionString;
                oleDbConnection1.Open();
                oleDbConnection1.Close();
                ClsFormInfo.ShowInformation(this, BRATENO.Properties.Resources.rsConnectDBSuccess);
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, BRATENO.Properties.Resources.rsConnectDBFail, ex);
            }
        }

        /// <summary>
        /// rdbVer has no handler of its own, but this one runs on both check and uncheck, so
        /// switching to either radio button reapplies the same rules as
        /// ckbisInsertSoftwareDB_CheckedChanged.
        /// </summary>
        private void rdbDBConnect_CheckedChanged(object sender, EventArgs e)
        {
            gpbConnect.Enabled = ckbisInsertSoftwareDB.Checked && rdbVer.Checked;
            btnSetDBString.Enabled = ckbisInsertSoftwareDB.Checked && rdbDBConnect.Checked;
        }
    }
}
