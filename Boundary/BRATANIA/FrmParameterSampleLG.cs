/*
 * Loads stored settings from Control.STK.ClsParameterControl into a tool-window dialog, lets the
 * user edit them, and writes them back only when the save handler runs. On load the handler
 * creates the shared ClsFormProcess2, lists the serial ports, and reuses the reset handler to fill
 * the controls. It then records the skin and software values seen at opening and hides controls by
 * customer and system number. Several combo boxes are parallel lists read at one shared index: the
 * skin name picks a skin file, and the used-software choice picks both a flag and a transfer-file
 * entry. The CheckedChanged handlers keep the dependent options consistent while the user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.IO.Ports;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// Settings dialog. Controls are filled from Control.STK.ClsParameterControl on load and on
    /// reset, and written back only when the save button is pressed.
    /// </summary>
    public class FrmParameterSampleLG : Form
    {
        /// <summary>
        /// Shared by getFormProcess and the load handler, so whichever runs first creates the
        /// single instance.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess = null;
        public string OldSkinName;
        /// <summary>
        /// Set on load and compared on save; a different used-software value at save time rebuilds
        /// both interface-file directories.
        /// </summary>
        public string OldUsedSoftware;
        /// <summary>
        /// Held for the 433 setup button and never disposed by this form, because Dispose only
        /// releases components.
        /// </summary>
        private Form Frm433Setup;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private CheckBox ckbisLocalBackup;
        private CheckBox ckbisOutputCursorKey;
        private CheckBox ckbisAutoRunOnStart;
        private ComboBox cmbdefaultInterfaceType;
        private Label lblInterfaceType;
        private ComboBox cmbdefaultComPort;
        private Label label1;
        private GroupBox groupBox1;
        private RadioButton rdb433;
        private RadioButton rdbBluetooth;
        private Label label2;
        private ComboBox cmbdefaultSkinName;
        private GroupBox groupBox2;
        private RadioButton rdnBarcodeNum;
        private RadioButton rdnBarcode;

        /// <summary>
        /// Parallel to cmbdefaultSkinName, and both lists hold six items. Save stores the entry
        /// here at the skin-name index, and reset looks the stored value up here to pick that name
        /// index.
        /// </summary>
        private ComboBox cmbdefaultSkinFile;

        /// <summary>
        /// 是否重复扫描到非空条码时保留上次扫入的条码
        /// </summary>
        private CheckBox ckbisBarcodeRepeat;
        /// <summary>
        /// Parallel to cmbdefaultUsedSoftware. The flag at the selected software index is the
        /// stored value, and its first three characters decide the WEB handling.
        /// </summary>
        private ComboBox cmbdefaultUsedSoftwareFlag;
        private Label label3;
        private ComboBox cmbdefaultUsedSoftware;
        private Button btnSetDBString;
        /// <summary>
        /// 是否插入盘点软件数据库
        /// </summary>
        private CheckBox ckbisInsertSoftwareDB;

        private System.ComponentModel.IContainer components;
        private Button btnSetup;
        /// <summary>
        /// Its selected index, not its text, is what is stored as defaultNumber.
        /// </summary>
        private ComboBox cmbdefaultNumber;
        private Label label4;
        /// <summary>
        /// 序列号是否有位数限制
        /// </summary>
        private CheckBox ckbhasNumberDigit;
        /// <summary>
        /// A hidden-from-the-user lookup read at the used-software index. It is never bound to a
        /// selection of its own.
        /// </summary>
        private ComboBox cmbdefaultTransFileVer;
        private CheckBox ckbisLocalQuery;
        private CheckBox ckbInsertDB;
        private Button btnFileFormatSet;
        private GroupBox gpbWIFIPORT;
        /// <summary>
        /// Parsed as an int on save. Text that does not parse is saved as port 0.
        /// </summary>
        private TextBox txtbdefaultSocketPort;
        private Label label20;
        private TextBox txtbdefaultSocketIP;
        private Label label5;

        public FrmParameterSampleLG()
        {
            // Builds the controls and wires every handler, including Load, so the settings are
            // only read once the form loads.
            InitializeComponent();
        }

        /// <summary>
        /// 获取窗体处理类
        /// </summary>
        /// <returns></returns>
        public ClsFormProcess2 getFormProcess()
        {
            // Created lazily. The load handler uses the same field, so only one instance exists
            // per form.
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            return pClsFormProcess;
        }

        /// <summary>
        /// 加载界面时执行的方法
        /// </summary>
        private void FrmParameter_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            // Ports must be listed before the reset handler runs so that the saved port can be
            // found by IndexOf.
            FillComPort();
            // The reset handler does not use its arguments, so passing null is enough to fill
            // every control from the stored values.
            button1_Click(null, null);
            // These are read after the controls are filled, so the save step can compare against
            // the values present when the dialog opened.
            OldSkinName = Control.STK.ClsParameterControl.defaultSkinName;
            OldUsedSoftware = Control.STK.ClsParameterControl.defaultUsedSoftware;
            // This customer list must match the one in button2_Click, which picks the file-format
            // dialog.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO3")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC")           
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
            {
                btnFileFormatSet.Visible = true;
            }
            else
            {
                btnFileFormatSet.Visible = false;
            }
            // For these system numbers the port and 433 setup controls are hidden, but the port
            // text is still saved.
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("757") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("737"))
            {
                label1.Visible = false;
                cmbdefaultComPort.Visible = false;
                btnSetup.Visible = false;
            }
        }
        /// <summary>
        /// 用来保存433设置窗口的
        /// </summary>
        /// <param name="frmsetup"></param>
        public void set433SetupForm(Form frmsetup)
        {
            this.Frm433Setup = frmsetup;
        }
        /// <summary>
        /// 填充com口
        /// </summary>
        private void FillComPort()
        {
            this.cmbdefaultComPort.Items.Clear();
            // GetPortNames returns the ports present now. Clearing first also drops the three port
            // entries that InitializeComponent added from resources.
            string[] COM = SerialPort.GetPortNames();//返回端口名称的数组
            for (int i = 0; i < COM.Length; i++)
            {
                this.cmbdefaultComPort.Items.Add(COM[i]);//i - 要检索的数组元素的从零开始的索引。
            }
            // A port is selected automatically only when exactly one exists. With none or several,
            // the selection stays empty after Clear.
            if (this.cmbdefaultComPort.Items.Count == 1)//如果数组里面只有一个
            {
                this.cmbdefaultComPort.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            // Holds the socket port parsed from the text box. It is assigned to defaultSocketPort
            // further down.
            int talbeName = 0;
            try
            {
                // Text that is not a whole number, or is out of int range, becomes port 0, and the
                // box is rewritten to show 0.
                talbeName = int.Parse(this.txtbdefaultSocketPort.Text);
            }
            catch
            {
                talbeName = 0;
                this.txtbdefaultSocketPort.Text = talbeName.ToString();
            }
            // Runs before the assignments below, so any field it sets that is also assigned here
            // ends up with the control's value.
            Control.STK.ClsParameterControl.Freshvalues();
            Control.STK.ClsParameterControl.isLocalBackup = ckbisLocalBackup.Checked;
            Control.STK.ClsParameterControl.isOutputCursorKey = ckbisOutputCursorKey.Checked;
            Control.STK.ClsParameterControl.isAutoRunOnStart = ckbisAutoRunOnStart.Checked;
            Control.STK.ClsParameterControl.isBarcodeRepeat = ckbisBarcodeRepeat.Checked;
            // With no port selected in this drop-down list, the text saved is blank.
            Control.STK.ClsParameterControl.defaultComPort = cmbdefaultComPort.Text;
            Control.STK.ClsParameterControl.defaultInterfaceType = cmbdefaultInterfaceType.Text;
            // With no skin chosen, the first entry is used.
            if (cmbdefaultSkinName.SelectedIndex == -1)
            {
                cmbdefaultSkinName.SelectedIndex = 0;
            }
            // The file entry, not the display name, is saved. For example, choosing the third skin
            // name (index 2) saves the third entry of cmbdefaultSkinFile.
            Control.STK.ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[cmbdefaultSkinName.SelectedIndex].ToString();
            // Bluetooth is stored as 0 and 433 as 1. Reset reads any non-zero value back as 433.
            Control.STK.ClsParameterControl.defaultComType = rdbBluetooth.Checked ? 0 : 1;
            Control.STK.ClsParameterControl.defaultOutputCursorKeyType = rdnBarcodeNum.Checked ? 0 : 1;
            // With no software chosen, the first entry is used.
            if (cmbdefaultUsedSoftware.SelectedIndex == -1)
            {
                cmbdefaultUsedSoftware.SelectedIndex = 0;
            }
            // Stores the flag at the chosen software's index, so both lists must keep the same
            // order.
            Control.STK.ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
            Control.STK.ClsParameterControl.isInsertSoftwareDB = ckbisInsertSoftwareDB.Checked;
            // With nothing chosen this saves -1, which reset accepts when it assigns the index
            // back.
            Control.STK.ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;
            Control.STK.ClsParameterControl.hasNumberDigit = ckbhasNumberDigit.Checked;
            // cmbdefaultTransFileVer is read at the index of the used-software selection. Each
            // entry must hold "version;connection" with an integer after the semicolon. For
            // example, "A;2" gives version "A" and connection 2. An entry without a semicolon or a
            // number throws here, before anything is saved.
            string[] value = cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Split(';');
            Control.STK.ClsParameterControl.defaultTransFileVer = value[0];
            Control.STK.ClsParameterControl.defaultConnection = int.Parse(value[1]);
            Control.STK.ClsParameterControl.isLocalQuery = ckbisLocalQuery.Checked;
            Control.STK.ClsParameterControl.isInsertDB = ckbInsertDB.Checked;

            Control.STK.ClsParameterControl.defaultSocketIP = txtbdefaultSocketIP.Text;
            Control.STK.ClsParameterControl.defaultSocketPort = talbeName;
            //保存接口文件的默认地址
            if (Control.STK.ClsParameterControl.ssFileSaveDir.Length == 0 || OldUsedSoftware != Control.STK.ClsParameterControl.defaultUsedSoftware)
            {
                // The folder is rebuilt when it is empty or when the software differs from the one
                // seen at load. For example, config path P and software S give "P\S".
                Control.STK.ClsParameterControl.ssFileSaveDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + Control.STK.ClsParameterControl.defaultUsedSoftware;
            }
            //接口文件发送的路径
            if (Control.STK.ClsParameterControl.ssFileSendDir.Length == 0 || OldUsedSoftware != Control.STK.ClsParameterControl.defaultUsedSoftware)
            {
                Control.STK.ClsParameterControl.ssFileSendDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + Control.STK.ClsParameterControl.defaultUsedSoftware;
            }
            // If saving throws, the failure is shown and the method returns before
            // FreshGlobalValues and DialogResult. The dialog stays open, and finally still
            // restores the cursor.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Control.STK.ClsParameterControl.Savevalues();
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
            // Runs only after a successful save, so the global values never pick up settings that
            // failed to save.
            Control.STK.ClsParameterControl.FreshGlobalValues();
            // On a form shown with ShowDialog, setting DialogResult closes it and returns OK to
            // the caller.
            this.DialogResult = DialogResult.OK;
            ClsFormInfo.ShowEditSuccess(this);
        }
        /// <summary>
        /// 退出
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // button3 also carries DialogResult.Cancel, so a modal caller gets Cancel and nothing
            // is written back.
            this.Close();
        }
        /// <summary>
        /// 重置
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Runs first, so every field read below comes from whatever state it leaves.
            Control.STK.ClsParameterControl.initValues();
            this.ckbisOutputCursorKey.Checked = Control.STK.ClsParameterControl.isOutputCursorKey;
            this.ckbisAutoRunOnStart.Checked = Control.STK.ClsParameterControl.isAutoRunOnStart;
            this.ckbisBarcodeRepeat.Checked = Control.STK.ClsParameterControl.isBarcodeRepeat;
            this.cmbdefaultInterfaceType.SelectedIndex = cmbdefaultInterfaceType.Items.IndexOf(Control.STK.ClsParameterControl.defaultInterfaceType);
            // IndexOf gives -1 when the saved value is not in the list, which leaves no item
            // selected.
            this.cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(Control.STK.ClsParameterControl.defaultComPort);
            this.cmbdefaultSkinName.SelectedIndex = cmbdefaultSkinFile.Items.IndexOf(Control.STK.ClsParameterControl.defaultSkinName);
            // The flag list has four items but the software list has one. A flag found past the
            // software list's end is turned into -1.
            int usedSoftwareIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(Control.STK.ClsParameterControl.defaultUsedSoftware);
            // For example, a flag found at index 2 with one software item gives -1, so no software
            // is selected.
            this.cmbdefaultUsedSoftware.SelectedIndex = usedSoftwareIndex < cmbdefaultUsedSoftware.Items.Count ? usedSoftwareIndex : -1;
            // Called directly because assigning an unchanged SelectedIndex raises no event, and
            // the button text must still match the software.
            cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);
            this.ckbisInsertSoftwareDB.Checked = Control.STK.ClsParameterControl.isInsertSoftwareDB;
            this.ckbisLocalBackup.Checked = Control.STK.ClsParameterControl.isLocalBackup;
            // 0 means Bluetooth and any other value means 433. This matches the save step.
            if (Control.STK.ClsParameterControl.defaultComType == 0)
            {
                // Both radio buttons sit in groupBox1, so checking one unchecks the other. Their
                // designer defaults are overwritten here.
                rdbBluetooth.Checked = true;
            }
            else
            {
                rdb433.Checked = true;
            }
            // 0 means rdnBarcodeNum. This matches the save step.
            if (Control.STK.ClsParameterControl.defaultOutputCursorKeyType == 0)
            {
                // rdnBarcodeNum and rdnBarcode share groupBox2, so exactly one stays checked after
                // this branch.
                rdnBarcodeNum.Checked = true;
            }
            else
            {
                rdnBarcode.Checked = true;
            }
            // The stored number is used as an index, so it must be -1 or within the six items, or
            // the assignment throws.
            this.cmbdefaultNumber.SelectedIndex = Control.STK.ClsParameterControl.defaultNumber;
            this.ckbhasNumberDigit.Checked = Control.STK.ClsParameterControl.hasNumberDigit;
            // These two are not loaded from stored values. Reset always sets local query on and
            // database insert off.
            this.ckbisLocalQuery.Checked = true;//默认从本地查询
            this.ckbInsertDB.Checked = false;//默认不插数据库，则插在本地
            // The IP text is copied as it is stored. The port is turned to text and parsed back on
            // save.
            this.txtbdefaultSocketIP.Text = Control.STK.ClsParameterControl.defaultSocketIP;
            this.txtbdefaultSocketPort.Text = Control.STK.ClsParameterControl.defaultSocketPort.ToString();
        }
        /// <summary>
        /// 是否允许输出光标
        /// </summary>
        private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
        {
            // The output type can only be chosen while cursor-key output is on.
            groupBox2.Enabled = ckbisOutputCursorKey.Checked;
        }
        /// <summary>
        /// 是否本地保存数据
        /// </summary>
        private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            // The repeat option is only editable while local backup is on.
            ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
        }

        /// <summary>
        /// 设置数据库连接
        /// </summary>
        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            // With no software selected there is no flag to test, so the button does nothing.
            if (cmbdefaultUsedSoftware.SelectedIndex < 0)
            {
                return;
            }
            // Only the first three characters of the flag are tested, so every flag must be at
            // least three characters long. WEB flags create no database connection here.
            if (!cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0, 3).Equals("WEB"))
            {
                // Each press that reaches here creates a new connection object and replaces the
                // global one.
                DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect(true);
            }
        }
        /// <summary>
        /// 使用软件的选择器状态的前三个字MIS，WEB，NUL
        /// </summary>
        private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reset clears the selection with -1, and that must not index the flag list.
            if (cmbdefaultUsedSoftware.SelectedIndex < 0)
            {
                return;
            }
            //如果是WEB软件，将数据库连接的按钮文本改为WEB连接
            if (cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0, 3).Equals("WEB"))
            {
                // WEB flags show the web-connection text. All other flags show the
                // database-connection text.
                btnSetDBString.Text = BRATENO.Properties.Resources.rsWebConnect;
            }
            else
            {
                btnSetDBString.Text = BRATENO.Properties.Resources.rsDBConnect;
            }
        }
        /// <summary>
        /// 设置文件格式的东西
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Both dialogs are modal, so this form waits until the chosen one closes.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO3")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
            {
                FrmParameterFileDir frm = new FrmParameterFileDir();
                frm.ShowDialog();
            }
            else
            {
                FrmParameterFile2 frm = new FrmParameterFile2();
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// 打开433配置窗口
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            // Does nothing until set433SetupForm has supplied a form.
            if (Frm433Setup != null)
            {
                // A form shown with ShowDialog is hidden, not disposed, when it closes, so the
                // same instance can be shown again on later presses.
                Frm433Setup.ShowDialog();
            }
        }
        private void label4_Click(object sender, EventArgs e)
        {

        }
        private void cmbdefaultNumber_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 可能就是打开关闭数据库的开关吧
        /// </summary>
        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
            // Turning off the software database forces local query and local backup on and
            // database insert off. Checking local backup also re-enables the repeat option.
            if (!ckbisInsertSoftwareDB.Checked)
            {
                // Setting these raises their own CheckedChanged handlers. Local backup re-enables
                // the repeat option, and ckbInsertDB's handler keeps it off.
                ckbisLocalQuery.Checked = true;
                ckbisLocalBackup.Checked = true;
                ckbInsertDB.Checked = false;
            }
        }
        /// <summary>
        /// 也是打开关闭数据库
        /// </summary>
        private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
        {
            if (!ckbisInsertSoftwareDB.Checked)
            {
                // Database insert can only stay checked while the software database is checked.
                // The reassignment raises this handler once more and then stops, because the value
                // no longer changes.
                ckbInsertDB.Checked = false;
            }
        }
        /// <summary>
        /// com口选择
        /// </summary>
        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {        
            // The list is rebuilt each time the box gains focus so newly attached ports appear.
            string currentPort = cmbdefaultComPort.Text;
            // FillComPort clears the list and its selection, so the port typed or chosen before is
            // restored only if it is still present.
            FillComPort();
            // If that port is gone, nothing is selected unless exactly one port is left.
            if (cmbdefaultComPort.Items.IndexOf(currentPort) >= 0)
                cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(currentPort);
        }

        /// <summary>
        /// Releases the designer components. The 433 setup form held in Frm433Setup is not released
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed cleanup on an explicit dispose touches components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Item lists come from the form's resources in a fixed order, and the save and reset code
        /// relies on that order to keep the parallel lists aligned. rdb433 and rdnBarcode start
        /// checked until reset sets them from the stored values. The Load handler is attached here,
        /// so the settings are not read until the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmParameterSampleLG));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.ckbInsertDB = new System.Windows.Forms.CheckBox();
            this.ckbisLocalQuery = new System.Windows.Forms.CheckBox();
            this.cmbdefaultTransFileVer = new System.Windows.Forms.ComboBox();
            this.ckbhasNumberDigit = new System.Windows.Forms.CheckBox();
            this.cmbdefaultNumber = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSetup = new System.Windows.Forms.Button();
            this.ckbisInsertSoftwareDB = new System.Windows.Forms.CheckBox();
            this.btnSetDBString = new System.Windows.Forms.Button();
            this.cmbdefaultUsedSoftwareFlag = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbdefaultUsedSoftware = new System.Windows.Forms.ComboBox();
            this.ckbisBarcodeRepeat = new System.Windows.Forms.CheckBox();
            this.cmbdefaultSkinFile = new System.Windows.Forms.ComboBox();
            this.btnFileFormatSet = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbdefaultSkinName = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdnBarcode = new System.Windows.Forms.RadioButton();
            this.rdnBarcodeNum = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdb433 = new System.Windows.Forms.RadioButton();
            this.rdbBluetooth = new System.Windows.Forms.RadioButton();
            this.cmbdefaultComPort = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckbisLocalBackup = new System.Windows.Forms.CheckBox();
            this.ckbisOutputCursorKey = new System.Windows.Forms.CheckBox();
            this.ckbisAutoRunOnStart = new System.Windows.Forms.CheckBox();
            this.cmbdefaultInterfaceType = new System.Windows.Forms.ComboBox();
            this.lblInterfaceType = new System.Windows.Forms.Label();
            this.gpbWIFIPORT = new System.Windows.Forms.GroupBox();
            this.txtbdefaultSocketPort = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtbdefaultSocketIP = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gpbWIFIPORT.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // tabControl1
            //           
            this.tabControl1.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gpbWIFIPORT);
            this.tabPage1.Controls.Add(this.ckbInsertDB);
            this.tabPage1.Controls.Add(this.ckbisLocalQuery);
            this.tabPage1.Controls.Add(this.cmbdefaultTransFileVer);
            this.tabPage1.Controls.Add(this.ckbhasNumberDigit);
            this.tabPage1.Controls.Add(this.cmbdefaultNumber);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.btnSetup);
            this.tabPage1.Controls.Add(this.ckbisInsertSoftwareDB);
            this.tabPage1.Controls.Add(this.btnSetDBString);
            this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftwareFlag);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftware);
            this.tabPage1.Controls.Add(this.ckbisBarcodeRepeat);
            this.tabPage1.Controls.Add(this.cmbdefaultSkinFile);
            this.tabPage1.Controls.Add(this.btnFileFormatSet);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cmbdefaultSkinName);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.cmbdefaultComPort);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.ckbisLocalBackup);
            this.tabPage1.Controls.Add(this.ckbisOutputCursorKey);
            this.tabPage1.Controls.Add(this.ckbisAutoRunOnStart);
            this.tabPage1.Controls.Add(this.cmbdefaultInterfaceType);
            this.tabPage1.Controls.Add(this.lblInterfaceType);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ckbInsertDB
            // 
            resources.ApplyResources(this.ckbInsertDB, "ckbInsertDB");
            this.ckbInsertDB.Name = "ckbInsertDB";
            this.ckbInsertDB.UseVisualStyleBackColor = true;
            this.ckbInsertDB.CheckedChanged += new System.EventHandler(this.ckbInsertDB_CheckedChanged);
            // 
            // ckbisLocalQuery
            // 
            resources.ApplyResources(this.ckbisLocalQuery, "ckbisLocalQuery");
            this.ckbisLocalQuery.Name = "ckbisLocalQuery";
            this.ckbisLocalQuery.UseVisualStyleBackColor = true;
            // 
            // cmbdefaultTransFileVer
            // 
            this.cmbdefaultTransFileVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultTransFileVer, "cmbdefaultTransFileVer");
            this.cmbdefaultTransFileVer.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultTransFileVer.Items"),
            resources.GetString("cmbdefaultTransFileVer.Items1"),
            resources.GetString("cmbdefaultTransFileVer.Items2"),
            resources.GetString("cmbdefaultTransFileVer.Items3"),
            resources.GetString("cmbdefaultTransFileVer.Items4")});
            this.cmbdefaultTransFileVer.Name = "cmbdefaultTransFileVer";
            // 
            // ckbhasNumberDigit
            // 
            resources.ApplyResources(this.ckbhasNumberDigit, "ckbhasNumberDigit");
            this.ckbhasNumberDigit.Name = "ckbhasNumberDigit";
            this.ckbhasNumberDigit.UseVisualStyleBackColor = true;
            // 
            // cmbdefaultNumber
            // 
            this.cmbdefaultNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultNumber, "cmbdefaultNumber");
            this.cmbdefaultNumber.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultNumber.Items"),
            resources.GetString("cmbdefaultNumber.Items1"),
            resources.GetString("cmbdefaultNumber.Items2"),
            resources.GetString("cmbdefaultNumber.Items3"),
            resources.GetString("cmbdefaultNumber.Items4"),
            resources.GetString("cmbdefaultNumber.Items5")});
            this.cmbdefaultNumber.Name = "cmbdefaultNumber";
            this.cmbdefaultNumber.SelectedIndexChanged += new System.EventHandler(this.cmbdefaultNumber_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnSetup, "btnSetup");
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // ckbisInsertSoftwareDB
            // 
            resources.ApplyResources(this.ckbisInsertSoftwareDB, "ckbisInsertSoftwareDB");
            this.ckbisInsertSoftwareDB.Name = "ckbisInsertSoftwareDB";
            this.ckbisInsertSoftwareDB.UseVisualStyleBackColor = true;
            this.ckbisInsertSoftwareDB.CheckedChanged += new System.EventHandler(this.ckbisInsertSoftwareDB_CheckedChanged);
            // 
            // btnSetDBString
            // 
            this.btnSetDBString.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnSetDBString, "btnSetDBString");
            this.btnSetDBString.Name = "btnSetDBString";
            this.btnSetDBString.UseVisualStyleBackColor = true;
            this.btnSetDBString.Click += new System.EventHandler(this.btnSetDBString_Click);
            // 
            // cmbdefaultUsedSoftwareFlag
            // 
            this.cmbdefaultUsedSoftwareFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultUsedSoftwareFlag, "cmbdefaultUsedSoftwareFlag");
            this.cmbdefaultUsedSoftwareFlag.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items"),
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items1"),
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items2"),
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items3")});
            this.cmbdefaultUsedSoftwareFlag.Name = "cmbdefaultUsedSoftwareFlag";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbdefaultUsedSoftware
            // 
            this.cmbdefaultUsedSoftware.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultUsedSoftware, "cmbdefaultUsedSoftware");
            this.cmbdefaultUsedSoftware.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultUsedSoftware.Items")});
            this.cmbdefaultUsedSoftware.Name = "cmbdefaultUsedSoftware";
            this.cmbdefaultUsedSoftware.SelectedIndexChanged += new System.EventHandler(this.cmbdefaultUsedSoftware_SelectedIndexChanged);
            // 
            // ckbisBarcodeRepeat
            // 
            resources.ApplyResources(this.ckbisBarcodeRepeat, "ckbisBarcodeRepeat");
            this.ckbisBarcodeRepeat.Name = "ckbisBarcodeRepeat";
            this.ckbisBarcodeRepeat.UseVisualStyleBackColor = true;
            // 
            // cmbdefaultSkinFile
            // 
            this.cmbdefaultSkinFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultSkinFile, "cmbdefaultSkinFile");
            this.cmbdefaultSkinFile.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultSkinFile.Items"),
            resources.GetString("cmbdefaultSkinFile.Items1"),
            resources.GetString("cmbdefaultSkinFile.Items2"),
            resources.GetString("cmbdefaultSkinFile.Items3"),
            resources.GetString("cmbdefaultSkinFile.Items4"),
            resources.GetString("cmbdefaultSkinFile.Items5")});
            this.cmbdefaultSkinFile.Name = "cmbdefaultSkinFile";
            // 
            // btnFileFormatSet
            // 
            resources.ApplyResources(this.btnFileFormatSet, "btnFileFormatSet");
            this.btnFileFormatSet.Name = "btnFileFormatSet";
            this.btnFileFormatSet.UseVisualStyleBackColor = true;
            this.btnFileFormatSet.Click += new System.EventHandler(this.button2_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbdefaultSkinName
            // 
            this.cmbdefaultSkinName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultSkinName, "cmbdefaultSkinName");
            this.cmbdefaultSkinName.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultSkinName.Items"),
            resources.GetString("cmbdefaultSkinName.Items1"),
            resources.GetString("cmbdefaultSkinName.Items2"),
            resources.GetString("cmbdefaultSkinName.Items3"),
            resources.GetString("cmbdefaultSkinName.Items4"),
            resources.GetString("cmbdefaultSkinName.Items5")});
            this.cmbdefaultSkinName.Name = "cmbdefaultSkinName";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdnBarcode);
            this.groupBox2.Controls.Add(this.rdnBarcodeNum);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // rdnBarcode
            // 
            resources.ApplyResources(this.rdnBarcode, "rdnBarcode");
            this.rdnBarcode.Checked = true;
            this.rdnBarcode.Name = "rdnBarcode";
            this.rdnBarcode.TabStop = true;
            this.rdnBarcode.UseVisualStyleBackColor = true;
            // 
            // rdnBarcodeNum
            // 
            resources.ApplyResources(this.rdnBarcodeNum, "rdnBarcodeNum");
            this.rdnBarcodeNum.Name = "rdnBarcodeNum";
            this.rdnBarcodeNum.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdb433);
            this.groupBox1.Controls.Add(this.rdbBluetooth);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rdb433
            // 
            resources.ApplyResources(this.rdb433, "rdb433");
            this.rdb433.Checked = true;
            this.rdb433.Name = "rdb433";
            this.rdb433.TabStop = true;
            this.rdb433.UseVisualStyleBackColor = true;
            // 
            // rdbBluetooth
            // 
            resources.ApplyResources(this.rdbBluetooth, "rdbBluetooth");
            this.rdbBluetooth.Name = "rdbBluetooth";
            this.rdbBluetooth.UseVisualStyleBackColor = true;
            // 
            // cmbdefaultComPort
            // 
            this.cmbdefaultComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultComPort, "cmbdefaultComPort");
            this.cmbdefaultComPort.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultComPort.Items"),
            resources.GetString("cmbdefaultComPort.Items1"),
            resources.GetString("cmbdefaultComPort.Items2")});
            this.cmbdefaultComPort.Name = "cmbdefaultComPort";
            this.cmbdefaultComPort.Enter += new System.EventHandler(this.cmbdefaultComPort_Enter);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ckbisLocalBackup
            // 
            resources.ApplyResources(this.ckbisLocalBackup, "ckbisLocalBackup");
            this.ckbisLocalBackup.Name = "ckbisLocalBackup";
            this.ckbisLocalBackup.UseVisualStyleBackColor = true;
            this.ckbisLocalBackup.CheckedChanged += new System.EventHandler(this.ckbisLocalBackup_CheckedChanged);
            // 
            // ckbisOutputCursorKey
            // 
            resources.ApplyResources(this.ckbisOutputCursorKey, "ckbisOutputCursorKey");
            this.ckbisOutputCursorKey.Name = "ckbisOutputCursorKey";
            this.ckbisOutputCursorKey.UseVisualStyleBackColor = true;
            this.ckbisOutputCursorKey.CheckedChanged += new System.EventHandler(this.ckbisOutputCursorKey_CheckedChanged);
            // 
            // ckbisAutoRunOnStart
            // 
            resources.ApplyResources(this.ckbisAutoRunOnStart, "ckbisAutoRunOnStart");
            this.ckbisAutoRunOnStart.Name = "ckbisAutoRunOnStart";
            this.ckbisAutoRunOnStart.UseVisualStyleBackColor = true;
            // 
            // cmbdefaultInterfaceType
            // 
            this.cmbdefaultInterfaceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultInterfaceType, "cmbdefaultInterfaceType");
            this.cmbdefaultInterfaceType.Name = "cmbdefaultInterfaceType";
            // 
            // lblInterfaceType
            // 
            resources.ApplyResources(this.lblInterfaceType, "lblInterfaceType");
            this.lblInterfaceType.Name = "lblInterfaceType";
            // 
            // gpbWIFIPORT
            // 
            this.gpbWIFIPORT.Controls.Add(this.txtbdefaultSocketIP);
            this.gpbWIFIPORT.Controls.Add(this.label5);
            this.gpbWIFIPORT.Controls.Add(this.txtbdefaultSocketPort);
            this.gpbWIFIPORT.Controls.Add(this.label20);
            resources.ApplyResources(this.gpbWIFIPORT, "gpbWIFIPORT");
            this.gpbWIFIPORT.Name = "gpbWIFIPORT";
            this.gpbWIFIPORT.TabStop = false;
            // 
            // txtbdefaultSocketPort
            // 
            resources.ApplyResources(this.txtbdefaultSocketPort, "txtbdefaultSocketPort");
            this.txtbdefaultSocketPort.Name = "txtbdefaultSocketPort";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // txtbdefaultSocketIP
            // 
            resources.ApplyResources(this.txtbdefaultSocketIP, "txtbdefaultSocketIP");
            this.txtbdefaultSocketIP.Name = "txtbdefaultSocketIP";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // FrmParameterSampleLG
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmParameterSampleLG";
            this.Load += new System.EventHandler(this.FrmParameter_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gpbWIFIPORT.ResumeLayout(false);
            this.gpbWIFIPORT.PerformLayout();
            this.ResumeLayout(false);

        }


    }
}
