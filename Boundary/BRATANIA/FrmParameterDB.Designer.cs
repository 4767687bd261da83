namespace Boundary.BRATANIA
{
    partial class FrmParameterDB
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmParameterDB));
            this.label1 = new System.Windows.Forms.Label();
            this.cmbFileType = new System.Windows.Forms.ComboBox();
            this.cmbFileTypeParams = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTableName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCondition = new System.Windows.Forms.TextBox();
            this.dgFields = new System.Windows.Forms.DataGridView();
            this.cfieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cCustField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).BeginInit();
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
            resources.GetString("cmbFileType.Items6")});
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
            resources.GetString("cmbFileTypeParams.Items6")});
            resources.ApplyResources(this.cmbFileTypeParams, "cmbFileTypeParams");
            this.cmbFileTypeParams.Name = "cmbFileTypeParams";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtTableName
            // 
            resources.ApplyResources(this.txtTableName, "txtTableName");
            this.txtTableName.Name = "txtTableName";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtCondition
            // 
            resources.ApplyResources(this.txtCondition, "txtCondition");
            this.txtCondition.Name = "txtCondition";
            // 
            // dgFields
            // 
            this.dgFields.AllowUserToAddRows = false;
            this.dgFields.AllowUserToDeleteRows = false;
            this.dgFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cfieldName,
            this.ctitle,
            this.cCustField});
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
            this.ctitle.Name = "ctitle";
            this.ctitle.ReadOnly = true;
            this.ctitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cCustField
            // 
            this.cCustField.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cCustField.DataPropertyName = "cCustField";
            resources.ApplyResources(this.cCustField, "cCustField");
            this.cCustField.MaxInputLength = 60;
            this.cCustField.Name = "cCustField";
            this.cCustField.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.btnTest);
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
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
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
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // FrmParameterDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button3;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dgFields);
            this.Controls.Add(this.txtCondition);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtTableName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbFileTypeParams);
            this.Controls.Add(this.cmbFileType);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmParameterDB";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmParameterDB_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbFileType;
        private System.Windows.Forms.ComboBox cmbFileTypeParams;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtTableName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtCondition;
        private System.Windows.Forms.DataGridView dgFields;
        private System.Windows.Forms.DataGridViewTextBoxColumn cfieldName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ctitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn cCustField;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
    }
}
