namespace Boundary.BRATANIA
{
    partial class FrmFZParameterSample
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFZParameterSample));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbdefaultComPort = new System.Windows.Forms.ComboBox();
            this.btnSetup = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbdefaultSkinName = new System.Windows.Forms.ComboBox();
            this.cmbdefaultSkinFile = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbdefaultUsedSoftware = new System.Windows.Forms.ComboBox();
            this.cmbdefaultUsedSoftwareFlag = new System.Windows.Forms.ComboBox();
            this.btnSetDBString = new System.Windows.Forms.Button();
            this.ckbisInsertSoftwareDB = new System.Windows.Forms.CheckBox();
            this.ckbisLocalQuery = new System.Windows.Forms.CheckBox();
            this.ckbInsertDB = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbdefaultNumber = new System.Windows.Forms.ComboBox();
            this.ckbisLocalBackup = new System.Windows.Forms.CheckBox();
            this.ckbisBarcodeRepeat = new System.Windows.Forms.CheckBox();
            this.ckbisAutoRunOnStart = new System.Windows.Forms.CheckBox();
            this.ckbisOutputCursorKey = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdnBarcodeNum = new System.Windows.Forms.RadioButton();
            this.rdnBarcode = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.cmbdefaultComPort);
            this.tabPage1.Controls.Add(this.btnSetup);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cmbdefaultSkinName);
            this.tabPage1.Controls.Add(this.cmbdefaultSkinFile);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftware);
            this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftwareFlag);
            this.tabPage1.Controls.Add(this.btnSetDBString);
            this.tabPage1.Controls.Add(this.ckbisInsertSoftwareDB);
            this.tabPage1.Controls.Add(this.ckbisLocalQuery);
            this.tabPage1.Controls.Add(this.ckbInsertDB);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.cmbdefaultNumber);
            this.tabPage1.Controls.Add(this.ckbisLocalBackup);
            this.tabPage1.Controls.Add(this.ckbisBarcodeRepeat);
            this.tabPage1.Controls.Add(this.ckbisAutoRunOnStart);
            this.tabPage1.Controls.Add(this.ckbisOutputCursorKey);
            this.tabPage1.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbdefaultComPort
            // 
            this.cmbdefaultComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultComPort, "cmbdefaultComPort");
            this.cmbdefaultComPort.Name = "cmbdefaultComPort";
            this.cmbdefaultComPort.Enter += new System.EventHandler(this.cmbdefaultComPort_Enter);
            // 
            // btnSetup
            // 
            resources.ApplyResources(this.btnSetup, "btnSetup");
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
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
            // cmbdefaultUsedSoftwareFlag
            // 
            this.cmbdefaultUsedSoftwareFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbdefaultUsedSoftwareFlag, "cmbdefaultUsedSoftwareFlag");
            this.cmbdefaultUsedSoftwareFlag.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items")});
            this.cmbdefaultUsedSoftwareFlag.Name = "cmbdefaultUsedSoftwareFlag";
            // 
            // btnSetDBString
            // 
            resources.ApplyResources(this.btnSetDBString, "btnSetDBString");
            this.btnSetDBString.Name = "btnSetDBString";
            this.btnSetDBString.UseVisualStyleBackColor = true;
            this.btnSetDBString.Click += new System.EventHandler(this.btnSetDBString_Click);
            // 
            // ckbisInsertSoftwareDB
            // 
            resources.ApplyResources(this.ckbisInsertSoftwareDB, "ckbisInsertSoftwareDB");
            this.ckbisInsertSoftwareDB.Name = "ckbisInsertSoftwareDB";
            this.ckbisInsertSoftwareDB.UseVisualStyleBackColor = true;
            this.ckbisInsertSoftwareDB.CheckedChanged += new System.EventHandler(this.ckbisInsertSoftwareDB_CheckedChanged);
            // 
            // ckbisLocalQuery
            // 
            resources.ApplyResources(this.ckbisLocalQuery, "ckbisLocalQuery");
            this.ckbisLocalQuery.Name = "ckbisLocalQuery";
            this.ckbisLocalQuery.UseVisualStyleBackColor = true;
            // 
            // ckbInsertDB
            // 
            resources.ApplyResources(this.ckbInsertDB, "ckbInsertDB");
            this.ckbInsertDB.Name = "ckbInsertDB";
            this.ckbInsertDB.UseVisualStyleBackColor = true;
            this.ckbInsertDB.CheckedChanged += new System.EventHandler(this.ckbInsertDB_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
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
            // 
            // ckbisLocalBackup
            // 
            resources.ApplyResources(this.ckbisLocalBackup, "ckbisLocalBackup");
            this.ckbisLocalBackup.Name = "ckbisLocalBackup";
            this.ckbisLocalBackup.UseVisualStyleBackColor = true;
            this.ckbisLocalBackup.CheckedChanged += new System.EventHandler(this.ckbisLocalBackup_CheckedChanged);
            // 
            // ckbisBarcodeRepeat
            // 
            resources.ApplyResources(this.ckbisBarcodeRepeat, "ckbisBarcodeRepeat");
            this.ckbisBarcodeRepeat.Name = "ckbisBarcodeRepeat";
            this.ckbisBarcodeRepeat.UseVisualStyleBackColor = true;
            // 
            // ckbisAutoRunOnStart
            // 
            resources.ApplyResources(this.ckbisAutoRunOnStart, "ckbisAutoRunOnStart");
            this.ckbisAutoRunOnStart.Name = "ckbisAutoRunOnStart";
            this.ckbisAutoRunOnStart.UseVisualStyleBackColor = true;
            // 
            // ckbisOutputCursorKey
            // 
            resources.ApplyResources(this.ckbisOutputCursorKey, "ckbisOutputCursorKey");
            this.ckbisOutputCursorKey.Name = "ckbisOutputCursorKey";
            this.ckbisOutputCursorKey.UseVisualStyleBackColor = true;
            this.ckbisOutputCursorKey.CheckedChanged += new System.EventHandler(this.ckbisOutputCursorKey_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdnBarcodeNum);
            this.groupBox2.Controls.Add(this.rdnBarcode);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // rdnBarcodeNum
            // 
            resources.ApplyResources(this.rdnBarcodeNum, "rdnBarcodeNum");
            this.rdnBarcodeNum.Name = "rdnBarcodeNum";
            this.rdnBarcodeNum.UseVisualStyleBackColor = true;
            // 
            // rdnBarcode
            // 
            resources.ApplyResources(this.rdnBarcode, "rdnBarcode");
            this.rdnBarcode.Name = "rdnBarcode";
            this.rdnBarcode.UseVisualStyleBackColor = true;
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
            // FrmFZParameterSample
            // 
            this.CancelButton = this.button3;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFZParameterSample";
            this.Load += new System.EventHandler(this.FrmParameter_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbdefaultComPort;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbdefaultSkinName;
        private System.Windows.Forms.ComboBox cmbdefaultSkinFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbdefaultUsedSoftware;
        private System.Windows.Forms.ComboBox cmbdefaultUsedSoftwareFlag;
        private System.Windows.Forms.Button btnSetDBString;
        private System.Windows.Forms.CheckBox ckbisInsertSoftwareDB;
        private System.Windows.Forms.CheckBox ckbisLocalQuery;
        private System.Windows.Forms.CheckBox ckbInsertDB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbdefaultNumber;
        private System.Windows.Forms.CheckBox ckbisLocalBackup;
        private System.Windows.Forms.CheckBox ckbisBarcodeRepeat;
        private System.Windows.Forms.CheckBox ckbisAutoRunOnStart;
        private System.Windows.Forms.CheckBox ckbisOutputCursorKey;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rdnBarcodeNum;
        private System.Windows.Forms.RadioButton rdnBarcode;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
    }
}
