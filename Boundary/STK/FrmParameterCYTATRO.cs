/*
 * Loads the program's settings from the static ClsParameterControl fields into the form's
 * controls, lets the user edit them, and writes them back. On load, FillComPort runs first and
 * then button1_Click calls initValues and copies each value onto a control. Several CheckedChanged
 * handlers change other checkboxes, so the order of those assignments matters. button4_Click reads
 * the controls back, partly through parallel combos that hold the stored value at the same
 * position as the displayed one. It then calls Savevalues and FreshGlobalValues. The remaining
 * handlers keep dependent controls consistent and open the connection and file-format dialogs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;
using DBAccess.EAI;
using Boundary.BRATANIA;

namespace Boundary.STK
{
	public class FrmParameterCYTATRO : Form
	{
		/// <summary>
		/// Created on first need, either by getFormProcess or on load, and reused afterwards; both
		/// paths pass this form and true.
		/// </summary>
		private ClsFormProcess2 pClsFormProcess;
		/// <summary>
		/// Captured on load after the saved values are read, so it holds the stored skin value
		/// before any edit.
		/// </summary>
		public string OldSkinName;
		/// <summary>
		/// Captured on load; button4_Click compares it with the newly chosen software to decide
		/// whether the save and send directories are rebuilt.
		/// </summary>
		public string OldUsedSoftware;
        /// <summary>
        /// Key of the appSettings entry whose value btnSetDBString_Click decrypts to see if a
        /// connection string already exists.
        /// </summary>
        string connectionstringname = "connectionstring";

		/// <summary>
		/// Assigned only through set433SetupForm.
		/// </summary>
		private Form Frm433Setup;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.CheckBox ckbisLocalBackup;
        private System.Windows.Forms.CheckBox ckbisOutputCursorKey;
        private System.Windows.Forms.CheckBox ckbisAutoRunOnStart;
        private System.Windows.Forms.ComboBox cmbdefaultInterfaceType;
        private System.Windows.Forms.Label lblInterfaceType;
        private System.Windows.Forms.ComboBox cmbdefaultComPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdb433;
        private System.Windows.Forms.RadioButton rdbBluetooth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbdefaultSkinName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rdnBarcodeNum;
        private System.Windows.Forms.Button btnFileFormatSet;
        private System.Windows.Forms.RadioButton rdnBarcode;
        private System.Windows.Forms.ComboBox cmbdefaultSkinFile;
        private System.Windows.Forms.CheckBox ckbisBarcodeRepeat;
        private System.Windows.Forms.ComboBox cmbdefaultUsedSoftwareFlag;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbdefaultUsedSoftware;
        private System.Windows.Forms.Button btnSetDBString;
        private System.Windows.Forms.CheckBox ckbisInsertSoftwareDB;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.ComboBox cmbdefaultNumber;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckbhasNumberDigit;
        private System.Windows.Forms.ComboBox cmbdefaultTransFileVer;
        private System.Windows.Forms.CheckBox ckbisLocalQuery;
        private System.Windows.Forms.CheckBox ckbInsertDB;
        private System.Windows.Forms.ComboBox cmbSeparateChar;
        private System.Windows.Forms.ComboBox cmbBarcodeSeparate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbBarcodeBetweenSeparate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbBarcodeBetweenSeparateNum;
        private System.Windows.Forms.ComboBox cmbBarcodeSeparateNum;
        private System.Windows.Forms.CheckBox ckbisAccordingtoBills;
        private System.Windows.Forms.CheckBox ckbSelectDataSetting;
        private System.Windows.Forms.CheckBox ckbUpdateDataFromDB;

		/// <summary>
		/// Only builds the controls; no setting is read until the Load event runs.
		/// </summary>
		public FrmParameterCYTATRO()
		{
			//
            // Windows 窗体设计器支持所必需的
            //
			InitializeComponent();			
		}

		/// <summary>
		/// Repeated calls return the same instance, and a caller may reach it before the form is
		/// shown.
		/// </summary>
		public ClsFormProcess2 getFormProcess()
		{
			if (this.pClsFormProcess==null)
			{
				this.pClsFormProcess = new ClsFormProcess2(this, true);
			}
			return this.pClsFormProcess;
		}

		#region -- 窗口事件处理 --
		private void FrmParameter_Load(object sender, EventArgs e)
		{
			
			// Keeps an instance that getFormProcess may already have made, so there is never more
			// than one per form.
			if(pClsFormProcess==null)
			{
				this.pClsFormProcess = new ClsFormProcess2(this, true);
			}
			FillComPort();
			// FillComPort must run first, so that IndexOf can find the saved port among the
			// current ports.
			button1_Click(null,null);
			// Read after button1_Click has called initValues, so these are the stored values
			// rather than whatever the controls show.
			this.OldSkinName = ClsParameterControl.defaultSkinName;
			this.OldUsedSoftware = ClsParameterControl.defaultUsedSoftware;
            // Hidden on every load, whatever the system number.
            this.btnFileFormatSet.Visible = false;

            // On these systems the port, setup and bills controls are hidden, but their values are
            // still saved.
            if (ClsGlobal.defaultSystemNo.Equals("757") || ClsGlobal.defaultSystemNo.Equals("737"))
            {
                this.label1.Visible = false;
                this.cmbdefaultComPort.Visible = false;
                this.btnSetup.Visible = false;
                this.ckbisAccordingtoBills.Visible = false;
            }
            
		}
		

        /// <summary>
        /// Replaces any form set earlier.
        /// </summary>
        public void set433SetupForm(Form frmsetup)
        {
            this.Frm433Setup = frmsetup;
        }

		private void FillComPort()
		{
			// Clearing the list drops the current selection. It is restored only when exactly one
			// port is present.
			this.cmbdefaultComPort.Items.Clear();
			// The designer's port items are discarded here. For example, with COM1 and COM3
			// present, the list becomes those two entries and nothing is selected.
			string[] comnames = System.IO.Ports.SerialPort.GetPortNames();
			for(int i=0;i<comnames.Length;i++)
			{
				this.cmbdefaultComPort.Items.Add(comnames[i]);
			}

			if(this.cmbdefaultComPort.Items.Count==1)
				this.cmbdefaultComPort.SelectedIndex = 0;
		}


		/// <summary>
		/// Copies every control into ClsParameterControl and saves. Any exception from indexing,
		/// splitting or parsing goes to ShowSaveFail. In that case the form stays open and
		/// DialogResult is not changed.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			try
			{
				// The wait cursor is reset in the finally block on both success and failure.
				Cursor.Current=Cursors.WaitCursor;
				// This runs before the assignments below, so every field set here overrides
				// whatever initValues leaves.
				ClsParameterControl.initValues();
				// The local backup is always saved as on, whatever the checkbox shows.
				ClsParameterControl.isLocalBackup = true;
				ClsParameterControl.isOutputCursorKey = this.ckbisOutputCursorKey.Checked;
                ClsParameterControl.isAutoRunOnStart = this.ckbisAutoRunOnStart.Checked;
                ClsParameterControl.isBarcodeRepeat = this.ckbisBarcodeRepeat.Checked;
				// Saved as the combo text, which is empty when no port is selected.
				ClsParameterControl.defaultComPort = this.cmbdefaultComPort.Text;
				ClsParameterControl.defaultInterfaceType = this.cmbdefaultInterfaceType.Text;
			

				// With no selection, the first entry is used so that indexing cannot fail.
				if(this.cmbdefaultSkinName.SelectedIndex==-1)
					this.cmbdefaultSkinName.SelectedIndex = 0;
				// cmbdefaultSkinName holds the display names and cmbdefaultSkinFile holds the
				// stored values at the same positions, so both lists must keep the same order and
				// length.
				ClsParameterControl.defaultSkinName = this.cmbdefaultSkinFile.Items[this.cmbdefaultSkinName.SelectedIndex].ToString();

                // 0 means Bluetooth and 1 means the other link; the load code reads the same
                // mapping.
                ClsParameterControl.defaultComType = rdbBluetooth.Checked ? 0 : 1;
                // 0 for the barcode-number radio and 1 for the other one, matching the check in
                // button1_Click.
                ClsParameterControl.defaultOutputCursorKeyType = rdnBarcodeNum.Checked ? 0 : 1;

				if(this.cmbdefaultUsedSoftware.SelectedIndex==-1)
					this.cmbdefaultUsedSoftware.SelectedIndex = 0;

				
				// cmbdefaultUsedSoftware and cmbdefaultUsedSoftwareFlag are parallel in the same
				// way; the flag list provides the stored value.
				ClsParameterControl.defaultUsedSoftware = this.cmbdefaultUsedSoftwareFlag.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString();
				ClsParameterControl.isInsertSoftwareDB = this.ckbisInsertSoftwareDB.Checked;
     			// The position itself is stored, so an empty selection saves -1.
     			ClsParameterControl.defaultNumber = this.cmbdefaultNumber.SelectedIndex; 
				ClsParameterControl.hasNumberDigit = this.ckbhasNumberDigit.Checked;
                // Each item in cmbdefaultTransFileVer is "version;connection" and is picked by the
                // software index, not by its own selection. For example, "A;2" gives a version of
                // "A" and a connection of 2. An item without ';' or with a non-numeric second part
                // throws, and the save fails.
                string[] arry = this.cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Split(';');
                ClsParameterControl.defaultTransFileVer = arry[0];
                ClsParameterControl.defaultConnection = int.Parse(arry[1]);

				// The local query setting comes from the customer code here, and the checkbox is
				// ignored.
				if (ClsGlobal.defaultCustomer.Equals("AK9800"))
                    ClsParameterControl.isLocalQuery = false;
                else
                    ClsParameterControl.isLocalQuery = true;
				// Unlike the local query, this value comes from the checkbox as shown.
				ClsParameterControl.isInsertDB = this.ckbInsertDB.Checked;
                ClsParameterControl.isUpdateDataFromDB = this.ckbUpdateDataFromDB.Checked;
                // The separator combos supply only a position; the stored character is taken from
                // cmbSeparateChar at that position. With no selection the index is -1, which
                // throws and is reported as a failed save.
                ClsParameterControl.defaultBarcodeSeparate = this.cmbSeparateChar.Items[this.cmbBarcodeSeparate.SelectedIndex].ToString();
                ClsParameterControl.defaultBarcodeBetweenSeparate = this.cmbSeparateChar.Items[this.cmbBarcodeBetweenSeparate.SelectedIndex].ToString();
                // int.Parse on the combo text throws when nothing is selected, so the save fails
                // rather than storing a zero.
                ClsParameterControl.defaultBarcodeSeparateNum = int.Parse(this.cmbBarcodeSeparateNum.Text);
                ClsParameterControl.defaultBarcodeBetweenSeparateNum = int.Parse(this.cmbBarcodeBetweenSeparateNum.Text);

                ClsParameterControl.isAccordingtoBills = this.ckbisAccordingtoBills.Checked;
                ClsParameterControl.defaultSelectDataSetting = this.ckbSelectDataSetting.Checked;

				// The directories are rebuilt as xmlConfigPath\software when they are empty or
				// when the software differs from the one loaded with the form. For example,
				// "C:\cfg" with "ABC" gives "C:\cfg\ABC".
				if(ClsParameterControl.ssFileSaveDir.Length==0 || this.OldUsedSoftware!=ClsParameterControl.defaultUsedSoftware)
                    ClsParameterControl.ssFileSaveDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
				if(ClsParameterControl.ssFileSendDir.Length==0 || this.OldUsedSoftware!=ClsParameterControl.defaultUsedSoftware)
                    ClsParameterControl.ssFileSendDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;

				// Called only once every field above has been assigned without throwing, so a
				// failed save never writes partial values.
				ClsParameterControl.Savevalues();
			}
			catch(Exception ex)
			{
				ClsFormInfo.ShowSaveFail(this,ex);
				return;
			}
			finally
			{
				Cursor.Current=Cursors.Default;
			}
			// This is reached only after a successful save, because the catch returns; the cursor
			// is reset in both cases.
			ClsParameterControl.FreshGlobalValues();
			// When the form is shown modally, setting DialogResult closes it after this handler
			// returns, so the success message appears while it is still open.
			this.DialogResult = DialogResult.OK;
			ClsFormInfo.ShowEditSuccess(this);
		}
		
		/// <summary>
		/// The designer also gives button3 a DialogResult of Cancel.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Also wired to button1, so clicking it throws away unsaved edits by rereading the stored
		/// values through initValues.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			ClsParameterControl.initValues();
			this.ckbisOutputCursorKey.Checked = ClsParameterControl.isOutputCursorKey;
            this.ckbisAutoRunOnStart.Checked = ClsParameterControl.isAutoRunOnStart;
            this.ckbisBarcodeRepeat.Checked = ClsParameterControl.isBarcodeRepeat;
			// IndexOf returns -1 for a value that is not in the list, which leaves the combo
			// empty.
			this.cmbdefaultInterfaceType.SelectedIndex = this.cmbdefaultInterfaceType.Items.IndexOf(ClsParameterControl.defaultInterfaceType);
			// Finds the saved port only if it is among the ports FillComPort just listed.
			this.cmbdefaultComPort.SelectedIndex = this.cmbdefaultComPort.Items.IndexOf(ClsParameterControl.defaultComPort);
			// The saved value is found in the skin file list, and that same position is selected
			// in the name list.
			this.cmbdefaultSkinName.SelectedIndex = this.cmbdefaultSkinFile.Items.IndexOf(ClsParameterControl.defaultSkinName);
			int usedSoftwareIndex = this.cmbdefaultUsedSoftwareFlag.Items.IndexOf(ClsParameterControl.defaultUsedSoftware);
			// The flag list can be longer than the software list, so a match past the end selects
			// nothing. For example, a match at position 2 with one software item gives -1.
			this.cmbdefaultUsedSoftware.SelectedIndex = usedSoftwareIndex < cmbdefaultUsedSoftware.Items.Count ? usedSoftwareIndex : -1;
            // Setting SelectedIndex to its current value raises no event, so the button caption is
            // refreshed directly.
            this.cmbdefaultUsedSoftware_SelectedIndexChanged(null,null);
			// Checking this box runs its handler, which changes the local query, local backup and
			// insert boxes. The lines that follow then restore those boxes from the saved values,
			// so they must stay after this one.
			this.ckbisInsertSoftwareDB.Checked = ClsParameterControl.isInsertSoftwareDB;
			// A change here raises ckbisLocalBackup_CheckedChanged, which enables or disables the
			// barcode repeat box.
			this.ckbisLocalBackup.Checked = ClsParameterControl.isLocalBackup;
            // Exactly one radio is set, so any value other than 0 selects rdb433.
            if (ClsParameterControl.defaultComType == 0)
                this.rdbBluetooth.Checked = true;
            else
                this.rdb433.Checked = true;
			if(ClsParameterControl.defaultOutputCursorKeyType==0)
				this.rdnBarcodeNum.Checked = true;
			else
				this.rdnBarcode.Checked = true;
			// The setting is stored as a list position, so reordering the items changes what a
			// saved value means.
			this.cmbdefaultNumber.SelectedIndex = ClsParameterControl.defaultNumber; 
			this.ckbhasNumberDigit.Checked = ClsParameterControl.hasNumberDigit;
			// A change here copies the state into ckbUpdateDataFromDB, which the next lines then
			// overwrite.
			this.ckbisLocalQuery.Checked = ClsParameterControl.isLocalQuery;
			// ckbInsertDB_CheckedChanged clears this box again unless ckbisInsertSoftwareDB is
			// checked.
			this.ckbInsertDB.Checked = ClsParameterControl.isInsertDB;
		    // Checking ckbisLocalQuery copies its state into this box, so this line has to come
		    // after that one.
		    this.ckbUpdateDataFromDB.Checked = ClsParameterControl.isUpdateDataFromDB;
			// Mirrors the save: the stored character is found in cmbSeparateChar and that position
			// is selected here.
			this.cmbBarcodeSeparate.SelectedIndex = this.cmbSeparateChar.Items.IndexOf(ClsParameterControl.defaultBarcodeSeparate);
			this.cmbBarcodeBetweenSeparate.SelectedIndex = this.cmbSeparateChar.Items.IndexOf(ClsParameterControl.defaultBarcodeBetweenSeparate);
			// The stored number is matched by its text form, so 3 selects the item "3"; a number
			// not in the list selects nothing.
			this.cmbBarcodeSeparateNum.SelectedIndex = this.cmbBarcodeSeparateNum.Items.IndexOf(ClsParameterControl.defaultBarcodeSeparateNum.ToString());
            this.cmbBarcodeBetweenSeparateNum.SelectedIndex = this.cmbBarcodeBetweenSeparateNum.Items.IndexOf(ClsParameterControl.defaultBarcodeBetweenSeparateNum.ToString());
            this.ckbisAccordingtoBills.Checked = ClsParameterControl.isAccordingtoBills;
            this.ckbSelectDataSetting.Checked = ClsParameterControl.defaultSelectDataSetting;
		}
		#endregion

		#region 事件处理
		/// <summary>
		/// Enables or disables the whole barcode output group to follow this box.
		/// </summary>
		private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
		{
			this.groupBox2.Enabled = this.ckbisOutputCursorKey.Checked;
			// Enabling the group raises no radio event, so the dependent combos are updated here.
			this.rdnBarcodeNum_CheckedChanged(null,null);
          
		}

		/// <summary>
		/// Barcode repeat can only be edited while local backup is checked.
		/// </summary>
		private void ckbisLocalBackup_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ckbisBarcodeRepeat.Enabled = this.ckbisLocalBackup.Checked;
			
		}
		#endregion

		#region 数据库连接设置

		/// <summary>
		/// Does nothing when no software is selected or when its flag starts with "WEB". Otherwise
		/// it replaces ClsGlobal.objDataConnect.
		/// </summary>
		private void btnSetDBString_Click(object sender, EventArgs e)
		{
			if(this.cmbdefaultUsedSoftware.SelectedIndex<0)
				return;
			// The flag comes from the parallel list at the displayed software's position.
			string usedflag = this.cmbdefaultUsedSoftwareFlag.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString();
            string strConnStr = string.Empty;
            // The appSettings value is decrypted before it is tested for content.
            strConnStr = ClsEncryption.Decrypt(System.Configuration.ConfigurationManager.AppSettings[connectionstringname]);
			// Flag values must be at least three characters long, or Substring throws.
			if(!usedflag.Substring(0,3).Equals("WEB"))
			{
				// Confirmation is asked only when a stored connection string already exists.
				if (strConnStr != null && strConnStr.Trim().Length > 0)
                {
                    // The global connection object is replaced only when the user answers OK.
                    if (ClsFormInfo.ShowConfirm(this, CommResource.rsConnected) == DialogResult.OK)
                        ClsGlobal.objDataConnect = new ClsDataConnect(true);
                }
                else
                    ClsGlobal.objDataConnect = new ClsDataConnect(true);
			}								
		}

		/// <summary>
		/// Uses the same three-character "WEB" test as btnSetDBString_Click, so the caption and the
		/// click behaviour agree.
		/// </summary>
		private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.cmbdefaultUsedSoftware.SelectedIndex<0)
				return;
			if(this.cmbdefaultUsedSoftwareFlag.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0,3).Equals("WEB"))
				this.btnSetDBString.Text = Resources.rsWebConnect;
			else
				this.btnSetDBString.Text = Resources.rsDBConnect;
		}

		#endregion
		
		#region 文件格式设置
        /// <summary>
        /// Wired to btnFileFormatSet; the customer code decides which of the two modal dialogs
        /// opens.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            //显示文件格式设置窗口
            if (ClsGlobal.defaultCustomer.Equals("ZALTARIA"))
            {
                FrmParameterFileDir frmParameter = new FrmParameterFileDir();
                frmParameter.ShowDialog();
            }
            else
            {
                FrmParameterFile2 frmParameter = new FrmParameterFile2();
                frmParameter.ShowDialog();
            }
        }
		#endregion


        /// <summary>
        /// Empty handler; InitializeComponent subscribes it, so removing it means removing that
        /// line too.
        /// </summary>
        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void cmbdefaultNumber_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// Checking this box clears the local query and checks the insert box. Clearing the local
        /// query also clears ckbUpdateDataFromDB through its handler, and the insert box stays
        /// checked because this box is already on.
        /// </summary>
        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbisInsertSoftwareDB.Checked)
            {
                this.ckbisLocalQuery.Checked = false;
                this.ckbInsertDB.Checked = true;                
            }
            else
            {
                // When unchecked, local query and local backup are forced on and the insert box is
                // cleared.
                this.ckbisLocalQuery.Checked = true;
                this.ckbisLocalBackup.Checked = true;
                this.ckbInsertDB.Checked = false;
            }
        }
      
        private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
        {
            // The insert box cannot stay checked unless ckbisInsertSoftwareDB is checked.
            // Unchecking it raises this handler once more, and nothing changes on that second
            // pass.
            if (!this.ckbisInsertSoftwareDB.Checked)
            {
                this.ckbInsertDB.Checked = false;                
            }
        }

        /// <summary>
        /// The port list is rebuilt every time the combo gains focus, so ports plugged in later
        /// appear.
        /// </summary>
        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {
            // The text is saved before the list is rebuilt. For example, with COM3 selected and
            // COM1 plugged in later, the list becomes COM1 and COM3, nothing is selected, and COM3
            // is selected again.
            string current = this.cmbdefaultComPort.Text;
            FillComPort();
            if (this.cmbdefaultComPort.SelectedIndex == -1)
                this.cmbdefaultComPort.SelectedIndex = this.cmbdefaultComPort.Items.IndexOf(current);
        }

        private void cmbBarcodeSeparate_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

        private void label5_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Both radio buttons are wired to this handler.
        /// </summary>
        private void rdnBarcodeNum_CheckedChanged(object sender, EventArgs e)
        {
            // The separator combos between items can be edited only while the group is enabled and
            // the barcode-number radio is selected.
            cmbBarcodeBetweenSeparate.Enabled = this.groupBox2.Enabled && this.rdnBarcodeNum.Checked;
            cmbBarcodeBetweenSeparateNum.Enabled = this.groupBox2.Enabled && this.rdnBarcodeNum.Checked;
        }

        private void cmbSeparateChar_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void ckbisAutoRunOnStart_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckbisAccordingtoBills_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the state on every change, so ckbUpdateDataFromDB always ends up matching this
        /// box after it is toggled.
        /// </summary>
        private void ckbisLocalQuery_CheckedChanged(object sender, EventArgs e)
        {
            this.ckbUpdateDataFromDB.Checked = this.ckbisLocalQuery.Checked;
        }

        /// <summary>
        /// Disposes the designer's component container along with the form when called with
        /// disposing set to true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Texts, positions and most combo items come from the form's resource file through
        /// ComponentResourceManager. The paired lists (skin names and skin files, software and
        /// flags, and the separator combos with cmbSeparateChar) depend on those item counts and
        /// orders staying aligned. rdb433 and rdnBarcode start checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmParameterCYTATRO));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ckbUpdateDataFromDB = new System.Windows.Forms.CheckBox();
            this.ckbSelectDataSetting = new System.Windows.Forms.CheckBox();
            this.ckbisAccordingtoBills = new System.Windows.Forms.CheckBox();
            this.cmbSeparateChar = new System.Windows.Forms.ComboBox();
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
            this.cmbBarcodeSeparateNum = new System.Windows.Forms.ComboBox();
            this.cmbBarcodeBetweenSeparateNum = new System.Windows.Forms.ComboBox();
            this.cmbBarcodeBetweenSeparate = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbBarcodeSeparate = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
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
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.tabPage1.Controls.Add(this.ckbUpdateDataFromDB);
            this.tabPage1.Controls.Add(this.ckbSelectDataSetting);
            this.tabPage1.Controls.Add(this.ckbisAccordingtoBills);
            this.tabPage1.Controls.Add(this.cmbSeparateChar);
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
            // ckbUpdateDataFromDB
            // 
            resources.ApplyResources(this.ckbUpdateDataFromDB, "ckbUpdateDataFromDB");
            this.ckbUpdateDataFromDB.Name = "ckbUpdateDataFromDB";
            this.ckbUpdateDataFromDB.UseVisualStyleBackColor = true;
            // 
            // ckbSelectDataSetting
            // 
            resources.ApplyResources(this.ckbSelectDataSetting, "ckbSelectDataSetting");
            this.ckbSelectDataSetting.Name = "ckbSelectDataSetting";
            this.ckbSelectDataSetting.UseVisualStyleBackColor = true;
            // 
            // ckbisAccordingtoBills
            // 
            resources.ApplyResources(this.ckbisAccordingtoBills, "ckbisAccordingtoBills");
            this.ckbisAccordingtoBills.Name = "ckbisAccordingtoBills";
            this.ckbisAccordingtoBills.UseVisualStyleBackColor = true;
            this.ckbisAccordingtoBills.CheckedChanged += new System.EventHandler(this.ckbisAccordingtoBills_CheckedChanged);
            // 
            // cmbSeparateChar
            // 
            this.cmbSeparateChar.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.cmbSeparateChar.FormattingEnabled = true;
            this.cmbSeparateChar.Items.AddRange(new object[] {
            resources.GetString("cmbSeparateChar.Items"),
            resources.GetString("cmbSeparateChar.Items1"),
            resources.GetString("cmbSeparateChar.Items2"),
            resources.GetString("cmbSeparateChar.Items3"),
            resources.GetString("cmbSeparateChar.Items4")});
            resources.ApplyResources(this.cmbSeparateChar, "cmbSeparateChar");
            this.cmbSeparateChar.Name = "cmbSeparateChar";
            this.cmbSeparateChar.SelectedIndexChanged += new System.EventHandler(this.cmbSeparateChar_SelectedIndexChanged);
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
            this.ckbisLocalQuery.CheckedChanged += new System.EventHandler(this.ckbisLocalQuery_CheckedChanged);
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
            this.groupBox2.Controls.Add(this.cmbBarcodeSeparateNum);
            this.groupBox2.Controls.Add(this.cmbBarcodeBetweenSeparateNum);
            this.groupBox2.Controls.Add(this.cmbBarcodeBetweenSeparate);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cmbBarcodeSeparate);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.rdnBarcode);
            this.groupBox2.Controls.Add(this.rdnBarcodeNum);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cmbBarcodeSeparateNum
            // 
            this.cmbBarcodeSeparateNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbBarcodeSeparateNum, "cmbBarcodeSeparateNum");
            this.cmbBarcodeSeparateNum.Items.AddRange(new object[] {
            resources.GetString("cmbBarcodeSeparateNum.Items"),
            resources.GetString("cmbBarcodeSeparateNum.Items1"),
            resources.GetString("cmbBarcodeSeparateNum.Items2"),
            resources.GetString("cmbBarcodeSeparateNum.Items3"),
            resources.GetString("cmbBarcodeSeparateNum.Items4"),
            resources.GetString("cmbBarcodeSeparateNum.Items5"),
            resources.GetString("cmbBarcodeSeparateNum.Items6"),
            resources.GetString("cmbBarcodeSeparateNum.Items7"),
            resources.GetString("cmbBarcodeSeparateNum.Items8"),
            resources.GetString("cmbBarcodeSeparateNum.Items9"),
            resources.GetString("cmbBarcodeSeparateNum.Items10")});
            this.cmbBarcodeSeparateNum.Name = "cmbBarcodeSeparateNum";
            // 
            // cmbBarcodeBetweenSeparateNum
            // 
            this.cmbBarcodeBetweenSeparateNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbBarcodeBetweenSeparateNum, "cmbBarcodeBetweenSeparateNum");
            this.cmbBarcodeBetweenSeparateNum.Items.AddRange(new object[] {
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items1"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items2"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items3"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items4"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items5"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items6"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items7"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items8"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items9"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items10")});
            this.cmbBarcodeBetweenSeparateNum.Name = "cmbBarcodeBetweenSeparateNum";
            // 
            // cmbBarcodeBetweenSeparate
            // 
            this.cmbBarcodeBetweenSeparate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarcodeBetweenSeparate.FormattingEnabled = true;
            this.cmbBarcodeBetweenSeparate.Items.AddRange(new object[] {
            resources.GetString("cmbBarcodeBetweenSeparate.Items"),
            resources.GetString("cmbBarcodeBetweenSeparate.Items1"),
            resources.GetString("cmbBarcodeBetweenSeparate.Items2"),
            resources.GetString("cmbBarcodeBetweenSeparate.Items3"),
            resources.GetString("cmbBarcodeBetweenSeparate.Items4")});
            resources.ApplyResources(this.cmbBarcodeBetweenSeparate, "cmbBarcodeBetweenSeparate");
            this.cmbBarcodeBetweenSeparate.Name = "cmbBarcodeBetweenSeparate";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cmbBarcodeSeparate
            // 
            this.cmbBarcodeSeparate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarcodeSeparate.FormattingEnabled = true;
            this.cmbBarcodeSeparate.Items.AddRange(new object[] {
            resources.GetString("cmbBarcodeSeparate.Items"),
            resources.GetString("cmbBarcodeSeparate.Items1"),
            resources.GetString("cmbBarcodeSeparate.Items2"),
            resources.GetString("cmbBarcodeSeparate.Items3"),
            resources.GetString("cmbBarcodeSeparate.Items4")});
            resources.ApplyResources(this.cmbBarcodeSeparate, "cmbBarcodeSeparate");
            this.cmbBarcodeSeparate.Name = "cmbBarcodeSeparate";
            this.cmbBarcodeSeparate.SelectedIndexChanged += new System.EventHandler(this.cmbBarcodeSeparate_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // rdnBarcode
            // 
            resources.ApplyResources(this.rdnBarcode, "rdnBarcode");
            this.rdnBarcode.Checked = true;
            this.rdnBarcode.Name = "rdnBarcode";
            this.rdnBarcode.TabStop = true;
            this.rdnBarcode.UseVisualStyleBackColor = true;
            this.rdnBarcode.CheckedChanged += new System.EventHandler(this.rdnBarcodeNum_CheckedChanged);
            // 
            // rdnBarcodeNum
            // 
            resources.ApplyResources(this.rdnBarcodeNum, "rdnBarcodeNum");
            this.rdnBarcodeNum.Name = "rdnBarcodeNum";
            this.rdnBarcodeNum.UseVisualStyleBackColor = true;
            this.rdnBarcodeNum.CheckedChanged += new System.EventHandler(this.rdnBarcodeNum_CheckedChanged);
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
            this.ckbisAutoRunOnStart.CheckedChanged += new System.EventHandler(this.ckbisAutoRunOnStart_CheckedChanged);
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
            // FrmParameterCYTATRO
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmParameterCYTATRO";
            this.Load += new System.EventHandler(this.FrmParameter_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
	}
}
