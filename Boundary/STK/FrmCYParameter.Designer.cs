namespace Boundary.STK
{
    partial class FrmCYParameter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCYParameter));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ckbisLocalBackup = new System.Windows.Forms.CheckBox();
            this.ckbSelectDataSetting = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbdefaultNumber = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbSelfIDNum = new System.Windows.Forms.RadioButton();
            this.rdbBarcodeNum = new System.Windows.Forms.RadioButton();
            this.rdbBillSelfIDBarcodeNum = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdbDetail = new System.Windows.Forms.RadioButton();
            this.rdbSum = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.txtssFileSendDir = new System.Windows.Forms.TextBox();
            this.btnSendDir = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtssFileSaveDir = new System.Windows.Forms.TextBox();
            this.btnSaveDir = new System.Windows.Forms.Button();
            this.btnSetDBString = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.tabPage1.Controls.Add(this.ckbisLocalBackup);
            this.tabPage1.Controls.Add(this.ckbSelectDataSetting);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.cmbdefaultNumber);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtssFileSendDir);
            this.tabPage1.Controls.Add(this.btnSendDir);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.txtssFileSaveDir);
            this.tabPage1.Controls.Add(this.btnSaveDir);
            this.tabPage1.Controls.Add(this.btnSetDBString);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ckbisLocalBackup
            // 
            resources.ApplyResources(this.ckbisLocalBackup, "ckbisLocalBackup");
            this.ckbisLocalBackup.Name = "ckbisLocalBackup";
            this.ckbisLocalBackup.UseVisualStyleBackColor = true;
            // 
            // ckbSelectDataSetting
            // 
            resources.ApplyResources(this.ckbSelectDataSetting, "ckbSelectDataSetting");
            this.ckbSelectDataSetting.Name = "ckbSelectDataSetting";
            this.ckbSelectDataSetting.UseVisualStyleBackColor = true;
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbSelfIDNum);
            this.groupBox1.Controls.Add(this.rdbBarcodeNum);
            this.groupBox1.Controls.Add(this.rdbBillSelfIDBarcodeNum);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rdbSelfIDNum
            // 
            resources.ApplyResources(this.rdbSelfIDNum, "rdbSelfIDNum");
            this.rdbSelfIDNum.Name = "rdbSelfIDNum";
            this.rdbSelfIDNum.UseVisualStyleBackColor = true;
            // 
            // rdbBarcodeNum
            // 
            resources.ApplyResources(this.rdbBarcodeNum, "rdbBarcodeNum");
            this.rdbBarcodeNum.Name = "rdbBarcodeNum";
            this.rdbBarcodeNum.UseVisualStyleBackColor = true;
            // 
            // rdbBillSelfIDBarcodeNum
            // 
            resources.ApplyResources(this.rdbBillSelfIDBarcodeNum, "rdbBillSelfIDBarcodeNum");
            this.rdbBillSelfIDBarcodeNum.Name = "rdbBillSelfIDBarcodeNum";
            this.rdbBillSelfIDBarcodeNum.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdbDetail);
            this.groupBox2.Controls.Add(this.rdbSum);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // rdbDetail
            // 
            resources.ApplyResources(this.rdbDetail, "rdbDetail");
            this.rdbDetail.Name = "rdbDetail";
            this.rdbDetail.UseVisualStyleBackColor = true;
            // 
            // rdbSum
            // 
            resources.ApplyResources(this.rdbSum, "rdbSum");
            this.rdbSum.Name = "rdbSum";
            this.rdbSum.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtssFileSendDir
            // 
            resources.ApplyResources(this.txtssFileSendDir, "txtssFileSendDir");
            this.txtssFileSendDir.Name = "txtssFileSendDir";
            // 
            // btnSendDir
            // 
            resources.ApplyResources(this.btnSendDir, "btnSendDir");
            this.btnSendDir.Name = "btnSendDir";
            this.btnSendDir.UseVisualStyleBackColor = true;
            this.btnSendDir.Click += new System.EventHandler(this.btnSendDir_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtssFileSaveDir
            // 
            resources.ApplyResources(this.txtssFileSaveDir, "txtssFileSaveDir");
            this.txtssFileSaveDir.Name = "txtssFileSaveDir";
            // 
            // btnSaveDir
            // 
            resources.ApplyResources(this.btnSaveDir, "btnSaveDir");
            this.btnSaveDir.Name = "btnSaveDir";
            this.btnSaveDir.UseVisualStyleBackColor = true;
            this.btnSaveDir.Click += new System.EventHandler(this.btnSaveDir_Click);
            // 
            // btnSetDBString
            // 
            resources.ApplyResources(this.btnSetDBString, "btnSetDBString");
            this.btnSetDBString.Name = "btnSetDBString";
            this.btnSetDBString.UseVisualStyleBackColor = true;
            this.btnSetDBString.Click += new System.EventHandler(this.btnSetDBString_Click);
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
            // FrmCYParameter
            // 
            this.CancelButton = this.button3;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCYParameter";
            this.Load += new System.EventHandler(this.FrmCYParameter_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.CheckBox ckbisLocalBackup;
        private System.Windows.Forms.CheckBox ckbSelectDataSetting;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbdefaultNumber;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdbSelfIDNum;
        private System.Windows.Forms.RadioButton rdbBarcodeNum;
        private System.Windows.Forms.RadioButton rdbBillSelfIDBarcodeNum;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rdbDetail;
        private System.Windows.Forms.RadioButton rdbSum;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtssFileSendDir;
        private System.Windows.Forms.Button btnSendDir;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtssFileSaveDir;
        private System.Windows.Forms.Button btnSaveDir;
        private System.Windows.Forms.Button btnSetDBString;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
    }
}
