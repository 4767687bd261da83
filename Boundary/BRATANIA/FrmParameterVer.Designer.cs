namespace Boundary.BRATANIA
{
    partial class FrmParameterVer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmParameterVer));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gpbConType = new System.Windows.Forms.GroupBox();
            this.btnSetDBString = new System.Windows.Forms.Button();
            this.rdbDBConnect = new System.Windows.Forms.RadioButton();
            this.rdbVer = new System.Windows.Forms.RadioButton();
            this.ckbSelectDataSetting = new System.Windows.Forms.CheckBox();
            this.gpbConnect = new System.Windows.Forms.GroupBox();
            this.txtbConnect = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbSoftVer = new System.Windows.Forms.ComboBox();
            this.ckbInsertDB = new System.Windows.Forms.CheckBox();
            this.ckbisLocalQuery = new System.Windows.Forms.CheckBox();
            this.cmbdefaultTransFileVer = new System.Windows.Forms.ComboBox();
            this.ckbhasNumberDigit = new System.Windows.Forms.CheckBox();
            this.cmbdefaultNumber = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSetup = new System.Windows.Forms.Button();
            this.ckbisInsertSoftwareDB = new System.Windows.Forms.CheckBox();
            this.cmbdefaultUsedSoftwareFlag = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbdefaultUsedSoftware = new System.Windows.Forms.ComboBox();
            this.ckbisBarcodeRepeat = new System.Windows.Forms.CheckBox();
            this.cmbdefaultSkinFile = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbdefaultSkinName = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdnBarcode = new System.Windows.Forms.RadioButton();
            this.rdnBarcodeNum = new System.Windows.Forms.RadioButton();
            this.btnFileFormatSet = new System.Windows.Forms.Button();
            this.cmbdefaultComPort = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckbisLocalBackup = new System.Windows.Forms.CheckBox();
            this.ckbisOutputCursorKey = new System.Windows.Forms.CheckBox();
            this.ckbisAutoRunOnStart = new System.Windows.Forms.CheckBox();
            this.cmbdefaultInterfaceType = new System.Windows.Forms.ComboBox();
            this.lblInterfaceType = new System.Windows.Forms.Label();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gpbConType.SuspendLayout();
            this.gpbConnect.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            this.tabPage1.Controls.Add(this.gpbConType);
            this.tabPage1.Controls.Add(this.ckbSelectDataSetting);
            this.tabPage1.Controls.Add(this.gpbConnect);
            this.tabPage1.Controls.Add(this.ckbInsertDB);
            this.tabPage1.Controls.Add(this.ckbisLocalQuery);
            this.tabPage1.Controls.Add(this.cmbdefaultTransFileVer);
            this.tabPage1.Controls.Add(this.ckbhasNumberDigit);
            this.tabPage1.Controls.Add(this.cmbdefaultNumber);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.btnSetup);
            this.tabPage1.Controls.Add(this.ckbisInsertSoftwareDB);
            this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftwareFlag);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftware);
            this.tabPage1.Controls.Add(this.ckbisBarcodeRepeat);
            this.tabPage1.Controls.Add(this.cmbdefaultSkinFile);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cmbdefaultSkinName);
            this.tabPage1.Controls.Add(this.groupBox2);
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
            // gpbConType
            // 
            this.gpbConType.Controls.Add(this.btnSetDBString);
            this.gpbConType.Controls.Add(this.rdbDBConnect);
            this.gpbConType.Controls.Add(this.rdbVer);
            resources.ApplyResources(this.gpbConType, "gpbConType");
            this.gpbConType.Name = "gpbConType";
            this.gpbConType.TabStop = false;
            // 
            // btnSetDBString
            // 
            this.btnSetDBString.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnSetDBString, "btnSetDBString");
            this.btnSetDBString.Name = "btnSetDBString";
            this.btnSetDBString.UseVisualStyleBackColor = true;
            this.btnSetDBString.Click += new System.EventHandler(this.btnSetDBString_Click);
            // 
            // rdbDBConnect
            // 
            resources.ApplyResources(this.rdbDBConnect, "rdbDBConnect");
            this.rdbDBConnect.Checked = true;
            this.rdbDBConnect.Name = "rdbDBConnect";
            this.rdbDBConnect.TabStop = true;
            this.rdbDBConnect.UseVisualStyleBackColor = true;
            this.rdbDBConnect.CheckedChanged += new System.EventHandler(this.rdbDBConnect_CheckedChanged);
            // 
            // rdbVer
            // 
            resources.ApplyResources(this.rdbVer, "rdbVer");
            this.rdbVer.Name = "rdbVer";
            this.rdbVer.UseVisualStyleBackColor = true;
            // 
            // ckbSelectDataSetting
            // 
            resources.ApplyResources(this.ckbSelectDataSetting, "ckbSelectDataSetting");
            this.ckbSelectDataSetting.Name = "ckbSelectDataSetting";
            this.ckbSelectDataSetting.UseVisualStyleBackColor = true;
            // 
            // gpbConnect
            // 
            this.gpbConnect.Controls.Add(this.txtbConnect);
            this.gpbConnect.Controls.Add(this.button2);
            this.gpbConnect.Controls.Add(this.txtPassword);
            this.gpbConnect.Controls.Add(this.label6);
            this.gpbConnect.Controls.Add(this.label5);
            this.gpbConnect.Controls.Add(this.cmbSoftVer);
            resources.ApplyResources(this.gpbConnect, "gpbConnect");
            this.gpbConnect.Name = "gpbConnect";
            this.gpbConnect.TabStop = false;
            // 
            // txtbConnect
            // 
            resources.ApplyResources(this.txtbConnect, "txtbConnect");
            this.txtbConnect.Name = "txtbConnect";
            this.txtbConnect.ReadOnly = true;
            // 
            // button2
            // 
            this.button2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cmbSoftVer
            // 
            this.cmbSoftVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbSoftVer, "cmbSoftVer");
            this.cmbSoftVer.Items.AddRange(new object[] {
            resources.GetString("cmbSoftVer.Items"),
            resources.GetString("cmbSoftVer.Items1"),
            resources.GetString("cmbSoftVer.Items2"),
            resources.GetString("cmbSoftVer.Items3"),
            resources.GetString("cmbSoftVer.Items4"),
            resources.GetString("cmbSoftVer.Items5")});
            this.cmbSoftVer.Name = "cmbSoftVer";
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
            this.groupBox2.Controls.Add(this.btnFileFormatSet);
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
            // btnFileFormatSet
            // 
            resources.ApplyResources(this.btnFileFormatSet, "btnFileFormatSet");
            this.btnFileFormatSet.Name = "btnFileFormatSet";
            this.btnFileFormatSet.UseVisualStyleBackColor = true;
            this.btnFileFormatSet.Click += new System.EventHandler(this.btnFileFormatSet_Click);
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
            // FrmParameterVer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmParameterVer";
            this.Load += new System.EventHandler(this.FrmParameter_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.gpbConType.ResumeLayout(false);
            this.gpbConType.PerformLayout();
            this.gpbConnect.ResumeLayout(false);
            this.gpbConnect.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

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
        private System.Windows.Forms.CheckBox ckbisInsertSoftwareDB;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.ComboBox cmbdefaultNumber;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckbhasNumberDigit;
        private System.Windows.Forms.ComboBox cmbdefaultTransFileVer;
        private System.Windows.Forms.CheckBox ckbisLocalQuery;
        private System.Windows.Forms.CheckBox ckbInsertDB;
        private System.Windows.Forms.GroupBox gpbConnect;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbSoftVer;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox txtbConnect;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private System.Windows.Forms.CheckBox ckbSelectDataSetting;
        private System.Windows.Forms.GroupBox gpbConType;
        private System.Windows.Forms.RadioButton rdbDBConnect;
        private System.Windows.Forms.RadioButton rdbVer;
        private System.Windows.Forms.Button btnSetDBString;
    }
}
