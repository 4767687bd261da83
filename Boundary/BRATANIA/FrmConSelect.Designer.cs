namespace Boundary.BRATANIA
{
    partial class FrmConSelect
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConSelect));
            this.label1 = new System.Windows.Forms.Label();
            this.cmbConSeparate = new System.Windows.Forms.ComboBox();
            this.cmbConSeparateFlag = new System.Windows.Forms.ComboBox();
            this.dgFields = new System.Windows.Forms.DataGridView();
            this.ctitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cOperator = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbConSeparate
            // 
            this.cmbConSeparate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConSeparate.FormattingEnabled = true;
            this.cmbConSeparate.Items.AddRange(new object[] {
            resources.GetString("cmbConSeparate.Items"),
            resources.GetString("cmbConSeparate.Items1")});
            resources.ApplyResources(this.cmbConSeparate, "cmbConSeparate");
            this.cmbConSeparate.Name = "cmbConSeparate";
            // 
            // cmbConSeparateFlag
            // 
            this.cmbConSeparateFlag.FormattingEnabled = true;
            this.cmbConSeparateFlag.Items.AddRange(new object[] {
            resources.GetString("cmbConSeparateFlag.Items"),
            resources.GetString("cmbConSeparateFlag.Items1")});
            resources.ApplyResources(this.cmbConSeparateFlag, "cmbConSeparateFlag");
            this.cmbConSeparateFlag.Name = "cmbConSeparateFlag";
            // 
            // dgFields
            // 
            this.dgFields.AllowUserToAddRows = false;
            this.dgFields.AllowUserToDeleteRows = false;
            this.dgFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ctitle,
            this.cOperator,
            this.cValue});
            resources.ApplyResources(this.dgFields, "dgFields");
            this.dgFields.Name = "dgFields";
            this.dgFields.RowHeadersVisible = false;
            this.dgFields.RowTemplate.Height = 23;
            this.dgFields.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgFields_DataError);
            // 
            // ctitle
            // 
            this.ctitle.DataPropertyName = "ctitle";
            resources.ApplyResources(this.ctitle, "ctitle");
            this.ctitle.Name = "ctitle";
            this.ctitle.ReadOnly = true;
            this.ctitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cOperator
            // 
            this.cOperator.DataPropertyName = "cOperator";
            resources.ApplyResources(this.cOperator, "cOperator");
            this.cOperator.Items.AddRange(new object[] {
            "",
            "=",
            "<>",
            ">",
            ">=",
            "<",
            "<=",
            " like "});
            this.cOperator.Name = "cOperator";
            // 
            // cValue
            // 
            this.cValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cValue.DataPropertyName = "cValue";
            resources.ApplyResources(this.cValue, "cValue");
            this.cValue.MaxInputLength = 100;
            this.cValue.Name = "cValue";
            this.cValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmConSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dgFields);
            this.Controls.Add(this.cmbConSeparateFlag);
            this.Controls.Add(this.cmbConSeparate);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConSelect";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmConSelect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbConSeparate;
        private System.Windows.Forms.ComboBox cmbConSeparateFlag;
        private System.Windows.Forms.DataGridView dgFields;
        private System.Windows.Forms.DataGridViewTextBoxColumn ctitle;
        private System.Windows.Forms.DataGridViewComboBoxColumn cOperator;
        private System.Windows.Forms.DataGridViewTextBoxColumn cValue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
