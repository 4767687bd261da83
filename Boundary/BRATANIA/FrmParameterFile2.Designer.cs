namespace Boundary.BRATANIA
{
    partial class FrmParameterFile2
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmParameterFile2));
            this.label1 = new System.Windows.Forms.Label();
            this.cmbFileType = new System.Windows.Forms.ComboBox();
            this.cmbFileTypeParams = new System.Windows.Forms.ComboBox();
            this.cmbFileKindList = new System.Windows.Forms.ComboBox();
            this.cmbFileKindFlag = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dgFields = new System.Windows.Forms.DataGridView();
            this.cfieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bimportFlag = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.nimportIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nimportLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bexportFlag = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.nexportIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nexportLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFormatStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbFileKind = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbSeparater = new System.Windows.Forms.ComboBox();
            this.ckbHasTitle = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.gpbExport = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtFixedSeparater = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbQuote = new System.Windows.Forms.ComboBox();
            this.ckbNumberExcept = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbNumberDigit = new System.Windows.Forms.ComboBox();
            this.ckbAllowNull = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.gpbExport.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbFileType
            // 
            this.cmbFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileType.FormattingEnabled = true;
            this.cmbFileType.Items.AddRange(new object[] {
            resources.GetString("cmbFileType.Items"),
            resources.GetString("cmbFileType.Items1"),
            resources.GetString("cmbFileType.Items2"),
            resources.GetString("cmbFileType.Items3"),
            resources.GetString("cmbFileType.Items4"),
            resources.GetString("cmbFileType.Items5"),
            resources.GetString("cmbFileType.Items6"),
            resources.GetString("cmbFileType.Items7"),
            resources.GetString("cmbFileType.Items8"),
            resources.GetString("cmbFileType.Items9")});
            resources.ApplyResources(this.cmbFileType, "cmbFileType");
            this.cmbFileType.Name = "cmbFileType";
            this.cmbFileType.SelectedIndexChanged += new System.EventHandler(this.cmbFileType_SelectedIndexChanged);
            // 
            // cmbFileTypeParams
            // 
            this.cmbFileTypeParams.FormattingEnabled = true;
            this.cmbFileTypeParams.Items.AddRange(new object[] {
            resources.GetString("cmbFileTypeParams.Items"),
            resources.GetString("cmbFileTypeParams.Items1"),
            resources.GetString("cmbFileTypeParams.Items2"),
            resources.GetString("cmbFileTypeParams.Items3"),
            resources.GetString("cmbFileTypeParams.Items4"),
            resources.GetString("cmbFileTypeParams.Items5"),
            resources.GetString("cmbFileTypeParams.Items6"),
            resources.GetString("cmbFileTypeParams.Items7"),
            resources.GetString("cmbFileTypeParams.Items8"),
            resources.GetString("cmbFileTypeParams.Items9")});
            resources.ApplyResources(this.cmbFileTypeParams, "cmbFileTypeParams");
            this.cmbFileTypeParams.Name = "cmbFileTypeParams";
            // 
            // cmbFileKindList
            // 
            this.cmbFileKindList.FormattingEnabled = true;
            this.cmbFileKindList.Items.AddRange(new object[] {
            resources.GetString("cmbFileKindList.Items"),
            resources.GetString("cmbFileKindList.Items1"),
            resources.GetString("cmbFileKindList.Items2"),
            resources.GetString("cmbFileKindList.Items3"),
            resources.GetString("cmbFileKindList.Items4"),
            resources.GetString("cmbFileKindList.Items5"),
            resources.GetString("cmbFileKindList.Items6")});
            resources.ApplyResources(this.cmbFileKindList, "cmbFileKindList");
            this.cmbFileKindList.Name = "cmbFileKindList";
            // 
            // cmbFileKindFlag
            // 
            this.cmbFileKindFlag.FormattingEnabled = true;
            this.cmbFileKindFlag.Items.AddRange(new object[] {
            resources.GetString("cmbFileKindFlag.Items"),
            resources.GetString("cmbFileKindFlag.Items1"),
            resources.GetString("cmbFileKindFlag.Items2"),
            resources.GetString("cmbFileKindFlag.Items3"),
            resources.GetString("cmbFileKindFlag.Items4"),
            resources.GetString("cmbFileKindFlag.Items5"),
            resources.GetString("cmbFileKindFlag.Items6")});
            resources.ApplyResources(this.cmbFileKindFlag, "cmbFileKindFlag");
            this.cmbFileKindFlag.Name = "cmbFileKindFlag";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dgFields);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dgFields
            // 
            this.dgFields.AllowUserToAddRows = false;
            this.dgFields.AllowUserToDeleteRows = false;
            this.dgFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cfieldName,
            this.ctitle,
            this.bimportFlag,
            this.nimportIndex,
            this.nimportLen,
            this.bexportFlag,
            this.nexportIndex,
            this.nexportLen,
            this.cFormatStr});
            resources.ApplyResources(this.dgFields, "dgFields");
            this.dgFields.Name = "dgFields";
            this.dgFields.RowHeadersVisible = false;
            this.dgFields.RowTemplate.Height = 23;
            this.dgFields.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgFields_DataError);
            // 
            // cfieldName
            // 
            this.cfieldName.DataPropertyName = "cfieldName";
            resources.ApplyResources(this.cfieldName, "cfieldName");
            this.cfieldName.Name = "cfieldName";
            this.cfieldName.ReadOnly = true;
            this.cfieldName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ctitle
            // 
            this.ctitle.DataPropertyName = "ctitle";
            resources.ApplyResources(this.ctitle, "ctitle");
            this.ctitle.MaxInputLength = 40;
            this.ctitle.Name = "ctitle";
            this.ctitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // bimportFlag
            // 
            this.bimportFlag.DataPropertyName = "bimportFlag";
            resources.ApplyResources(this.bimportFlag, "bimportFlag");
            this.bimportFlag.Items.AddRange(new object[] {
            "Y",
            "N"});
            this.bimportFlag.Name = "bimportFlag";
            // 
            // nimportIndex
            // 
            this.nimportIndex.DataPropertyName = "nimportIndex";
            resources.ApplyResources(this.nimportIndex, "nimportIndex");
            this.nimportIndex.MaxInputLength = 4;
            this.nimportIndex.Name = "nimportIndex";
            this.nimportIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // nimportLen
            // 
            this.nimportLen.DataPropertyName = "nimportLen";
            resources.ApplyResources(this.nimportLen, "nimportLen");
            this.nimportLen.MaxInputLength = 4;
            this.nimportLen.Name = "nimportLen";
            this.nimportLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // bexportFlag
            // 
            this.bexportFlag.DataPropertyName = "bexportFlag";
            resources.ApplyResources(this.bexportFlag, "bexportFlag");
            this.bexportFlag.Items.AddRange(new object[] {
            "Y",
            "N"});
            this.bexportFlag.Name = "bexportFlag";
            // 
            // nexportIndex
            // 
            this.nexportIndex.DataPropertyName = "nexportIndex";
            resources.ApplyResources(this.nexportIndex, "nexportIndex");
            this.nexportIndex.MaxInputLength = 4;
            this.nexportIndex.Name = "nexportIndex";
            this.nexportIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // nexportLen
            // 
            this.nexportLen.DataPropertyName = "nexportLen";
            resources.ApplyResources(this.nexportLen, "nexportLen");
            this.nexportLen.MaxInputLength = 4;
            this.nexportLen.Name = "nexportLen";
            this.nexportLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cFormatStr
            // 
            this.cFormatStr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cFormatStr.DataPropertyName = "cFormatStr";
            resources.ApplyResources(this.cFormatStr, "cFormatStr");
            this.cFormatStr.MaxInputLength = 40;
            this.cFormatStr.Name = "cFormatStr";
            this.cFormatStr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gpbExport);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.ckbHasTitle);
            this.tabPage2.Controls.Add(this.cmbSeparater);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.cmbFileKind);
            this.tabPage2.Controls.Add(this.label3);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbFileKind
            // 
            this.cmbFileKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileKind.FormattingEnabled = true;
            resources.ApplyResources(this.cmbFileKind, "cmbFileKind");
            this.cmbFileKind.Name = "cmbFileKind";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cmbSeparater
            // 
            this.cmbSeparater.FormattingEnabled = true;
            this.cmbSeparater.Items.AddRange(new object[] {
            resources.GetString("cmbSeparater.Items"),
            resources.GetString("cmbSeparater.Items1"),
            resources.GetString("cmbSeparater.Items2"),
            resources.GetString("cmbSeparater.Items3"),
            resources.GetString("cmbSeparater.Items4")});
            resources.ApplyResources(this.cmbSeparater, "cmbSeparater");
            this.cmbSeparater.Name = "cmbSeparater";
            // 
            // ckbHasTitle
            // 
            resources.ApplyResources(this.ckbHasTitle, "ckbHasTitle");
            this.ckbHasTitle.Name = "ckbHasTitle";
            this.ckbHasTitle.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // gpbExport
            // 
            this.gpbExport.Controls.Add(this.ckbAllowNull);
            this.gpbExport.Controls.Add(this.cmbNumberDigit);
            this.gpbExport.Controls.Add(this.label7);
            this.gpbExport.Controls.Add(this.ckbNumberExcept);
            this.gpbExport.Controls.Add(this.cmbQuote);
            this.gpbExport.Controls.Add(this.label6);
            this.gpbExport.Controls.Add(this.txtFixedSeparater);
            this.gpbExport.Controls.Add(this.label5);
            resources.ApplyResources(this.gpbExport, "gpbExport");
            this.gpbExport.Name = "gpbExport";
            this.gpbExport.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtFixedSeparater
            // 
            resources.ApplyResources(this.txtFixedSeparater, "txtFixedSeparater");
            this.txtFixedSeparater.Name = "txtFixedSeparater";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cmbQuote
            // 
            this.cmbQuote.FormattingEnabled = true;
            this.cmbQuote.Items.AddRange(new object[] {
            resources.GetString("cmbQuote.Items"),
            resources.GetString("cmbQuote.Items1")});
            resources.ApplyResources(this.cmbQuote, "cmbQuote");
            this.cmbQuote.Name = "cmbQuote";
            // 
            // ckbNumberExcept
            // 
            resources.ApplyResources(this.ckbNumberExcept, "ckbNumberExcept");
            this.ckbNumberExcept.Name = "ckbNumberExcept";
            this.ckbNumberExcept.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cmbNumberDigit
            // 
            this.cmbNumberDigit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNumberDigit.FormattingEnabled = true;
            this.cmbNumberDigit.Items.AddRange(new object[] {
            resources.GetString("cmbNumberDigit.Items"),
            resources.GetString("cmbNumberDigit.Items1"),
            resources.GetString("cmbNumberDigit.Items2"),
            resources.GetString("cmbNumberDigit.Items3"),
            resources.GetString("cmbNumberDigit.Items4"),
            resources.GetString("cmbNumberDigit.Items5"),
            resources.GetString("cmbNumberDigit.Items6")});
            resources.ApplyResources(this.cmbNumberDigit, "cmbNumberDigit");
            this.cmbNumberDigit.Name = "cmbNumberDigit";
            // 
            // ckbAllowNull
            // 
            resources.ApplyResources(this.ckbAllowNull, "ckbAllowNull");
            this.ckbAllowNull.Name = "ckbAllowNull";
            this.ckbAllowNull.UseVisualStyleBackColor = true;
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
            // FrmParameterFile2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button3;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmbFileKindFlag);
            this.Controls.Add(this.cmbFileKindList);
            this.Controls.Add(this.cmbFileTypeParams);
            this.Controls.Add(this.cmbFileType);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmParameterFile2";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmParameterFile2_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.gpbExport.ResumeLayout(false);
            this.gpbExport.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbFileType;
        private System.Windows.Forms.ComboBox cmbFileTypeParams;
        private System.Windows.Forms.ComboBox cmbFileKindList;
        private System.Windows.Forms.ComboBox cmbFileKindFlag;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView dgFields;
        private System.Windows.Forms.DataGridViewTextBoxColumn cfieldName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ctitle;
        private System.Windows.Forms.DataGridViewComboBoxColumn bimportFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn nimportIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn nimportLen;
        private System.Windows.Forms.DataGridViewComboBoxColumn bexportFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn nexportIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn nexportLen;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFormatStr;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbFileKind;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbSeparater;
        private System.Windows.Forms.CheckBox ckbHasTitle;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox gpbExport;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtFixedSeparater;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbQuote;
        private System.Windows.Forms.CheckBox ckbNumberExcept;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbNumberDigit;
        private System.Windows.Forms.CheckBox ckbAllowNull;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
    }
}
