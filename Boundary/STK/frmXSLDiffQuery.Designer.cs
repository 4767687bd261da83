namespace Boundary.STK
{
    partial class frmXSLDiffQuery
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmXSLDiffQuery));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsBtnQuery = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExport = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExit = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbDiffType = new System.Windows.Forms.ComboBox();
            this.lblActualDate = new System.Windows.Forms.Label();
            this.ckbFrom = new System.Windows.Forms.CheckBox();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.ckbTo = new System.Windows.Forms.CheckBox();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.lblBarcode = new System.Windows.Forms.Label();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.ckbAccurate = new System.Windows.Forms.CheckBox();
            this.ckbOnlyDiff = new System.Windows.Forms.CheckBox();
            this.dgvData = new System.Windows.Forms.DataGridView();
            this.BillNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelfID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Barcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.goodsname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.units = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProductDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExpireDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stockqty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkqty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.diffqty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inprice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.outprice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cremark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.sfdExport = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnQuery,
            this.tsbtnExport,
            this.tsbtnExit});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsBtnQuery
            // 
            resources.ApplyResources(this.tsBtnQuery, "tsBtnQuery");
            this.tsBtnQuery.Name = "tsBtnQuery";
            this.tsBtnQuery.Click += new System.EventHandler(this.tsBtnQuery_Click);
            // 
            // tsbtnExport
            // 
            resources.ApplyResources(this.tsbtnExport, "tsbtnExport");
            this.tsbtnExport.Name = "tsbtnExport";
            this.tsbtnExport.Click += new System.EventHandler(this.tsbtnExport_Click);
            // 
            // tsbtnExit
            // 
            resources.ApplyResources(this.tsbtnExit, "tsbtnExit");
            this.tsbtnExit.Name = "tsbtnExit";
            this.tsbtnExit.Click += new System.EventHandler(this.tsbtnExit_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckbOnlyDiff);
            this.groupBox1.Controls.Add(this.ckbAccurate);
            this.groupBox1.Controls.Add(this.txtBarcode);
            this.groupBox1.Controls.Add(this.lblBarcode);
            this.groupBox1.Controls.Add(this.dtpTo);
            this.groupBox1.Controls.Add(this.ckbTo);
            this.groupBox1.Controls.Add(this.dtpFrom);
            this.groupBox1.Controls.Add(this.ckbFrom);
            this.groupBox1.Controls.Add(this.lblActualDate);
            this.groupBox1.Controls.Add(this.cmbDiffType);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbDiffType
            // 
            this.cmbDiffType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDiffType, "cmbDiffType");
            this.cmbDiffType.Items.AddRange(new object[] {
            resources.GetString("cmbDiffType.Items"),
            resources.GetString("cmbDiffType.Items1"),
            resources.GetString("cmbDiffType.Items2")});
            this.cmbDiffType.Name = "cmbDiffType";
            // 
            // lblActualDate
            // 
            resources.ApplyResources(this.lblActualDate, "lblActualDate");
            this.lblActualDate.Name = "lblActualDate";
            // 
            // ckbFrom
            // 
            resources.ApplyResources(this.ckbFrom, "ckbFrom");
            this.ckbFrom.Name = "ckbFrom";
            this.ckbFrom.CheckedChanged += new System.EventHandler(this.ckbFrom_CheckedChanged);
            // 
            // dtpFrom
            // 
            resources.ApplyResources(this.dtpFrom, "dtpFrom");
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Name = "dtpFrom";
            // 
            // ckbTo
            // 
            resources.ApplyResources(this.ckbTo, "ckbTo");
            this.ckbTo.Name = "ckbTo";
            this.ckbTo.CheckedChanged += new System.EventHandler(this.ckbTo_CheckedChanged);
            // 
            // dtpTo
            // 
            resources.ApplyResources(this.dtpTo, "dtpTo");
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Name = "dtpTo";
            // 
            // lblBarcode
            // 
            resources.ApplyResources(this.lblBarcode, "lblBarcode");
            this.lblBarcode.Name = "lblBarcode";
            // 
            // txtBarcode
            // 
            resources.ApplyResources(this.txtBarcode, "txtBarcode");
            this.txtBarcode.Name = "txtBarcode";
            // 
            // ckbAccurate
            // 
            resources.ApplyResources(this.ckbAccurate, "ckbAccurate");
            this.ckbAccurate.Name = "ckbAccurate";
            this.ckbAccurate.UseVisualStyleBackColor = true;
            // 
            // ckbOnlyDiff
            // 
            resources.ApplyResources(this.ckbOnlyDiff, "ckbOnlyDiff");
            this.ckbOnlyDiff.Name = "ckbOnlyDiff";
            this.ckbOnlyDiff.UseVisualStyleBackColor = true;
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.ReadOnly = true;
            resources.ApplyResources(this.dgvData, "dgvData");
            this.dgvData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BillNo,
            this.SelfID,
            this.Barcode,
            this.goodsname,
            this.spec,
            this.units,
            this.batch,
            this.ProductDate,
            this.ExpireDate,
            this.stockqty,
            this.checkqty,
            this.diffqty,
            this.inprice,
            this.outprice,
            this.cremark});
            this.dgvData.Name = "dgvData";
            this.dgvData.RowTemplate.Height = 20;
            // 
            // BillNo
            // 
            this.BillNo.DataPropertyName = "BillNo";
            resources.ApplyResources(this.BillNo, "BillNo");
            this.BillNo.Name = "BillNo";
            this.BillNo.ReadOnly = true;
            // 
            // SelfID
            // 
            this.SelfID.DataPropertyName = "SelfID";
            resources.ApplyResources(this.SelfID, "SelfID");
            this.SelfID.Name = "SelfID";
            this.SelfID.ReadOnly = true;
            // 
            // Barcode
            // 
            this.Barcode.DataPropertyName = "Barcode";
            resources.ApplyResources(this.Barcode, "Barcode");
            this.Barcode.Name = "Barcode";
            this.Barcode.ReadOnly = true;
            // 
            // goodsname
            // 
            this.goodsname.DataPropertyName = "goodsname";
            resources.ApplyResources(this.goodsname, "goodsname");
            this.goodsname.Name = "goodsname";
            this.goodsname.ReadOnly = true;
            // 
            // spec
            // 
            this.spec.DataPropertyName = "spec";
            resources.ApplyResources(this.spec, "spec");
            this.spec.Name = "spec";
            this.spec.ReadOnly = true;
            // 
            // units
            // 
            this.units.DataPropertyName = "units";
            resources.ApplyResources(this.units, "units");
            this.units.Name = "units";
            this.units.ReadOnly = true;
            // 
            // batch
            // 
            this.batch.DataPropertyName = "batch";
            resources.ApplyResources(this.batch, "batch");
            this.batch.Name = "batch";
            this.batch.ReadOnly = true;
            // 
            // ProductDate
            // 
            this.ProductDate.DataPropertyName = "ProductDate";
            resources.ApplyResources(this.ProductDate, "ProductDate");
            this.ProductDate.Name = "ProductDate";
            this.ProductDate.ReadOnly = true;
            // 
            // ExpireDate
            // 
            this.ExpireDate.DataPropertyName = "ExpireDate";
            resources.ApplyResources(this.ExpireDate, "ExpireDate");
            this.ExpireDate.Name = "ExpireDate";
            this.ExpireDate.ReadOnly = true;
            // 
            // stockqty
            // 
            this.stockqty.DataPropertyName = "stockqty";
            resources.ApplyResources(this.stockqty, "stockqty");
            this.stockqty.Name = "stockqty";
            this.stockqty.ReadOnly = true;
            // 
            // checkqty
            // 
            this.checkqty.DataPropertyName = "checkqty";
            resources.ApplyResources(this.checkqty, "checkqty");
            this.checkqty.Name = "checkqty";
            this.checkqty.ReadOnly = true;
            // 
            // diffqty
            // 
            this.diffqty.DataPropertyName = "diffqty";
            resources.ApplyResources(this.diffqty, "diffqty");
            this.diffqty.Name = "diffqty";
            this.diffqty.ReadOnly = true;
            // 
            // inprice
            // 
            this.inprice.DataPropertyName = "inprice";
            resources.ApplyResources(this.inprice, "inprice");
            this.inprice.Name = "inprice";
            this.inprice.ReadOnly = true;
            // 
            // outprice
            // 
            this.outprice.DataPropertyName = "outprice";
            resources.ApplyResources(this.outprice, "outprice");
            this.outprice.Name = "outprice";
            this.outprice.ReadOnly = true;
            // 
            // cremark
            // 
            this.cremark.DataPropertyName = "cremark";
            resources.ApplyResources(this.cremark, "cremark");
            this.cremark.Name = "cremark";
            this.cremark.ReadOnly = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // sfdExport
            // 
            this.sfdExport.DefaultExt = "xls";
            resources.ApplyResources(this.sfdExport, "sfdExport");
            // 
            // frmXSLDiffQuery
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "frmXSLDiffQuery";
            this.Load += new System.EventHandler(this.frmXSLDiffQuery_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsBtnQuery;
        private System.Windows.Forms.ToolStripButton tsbtnExport;
        private System.Windows.Forms.ToolStripButton tsbtnExit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbDiffType;
        private System.Windows.Forms.Label lblActualDate;
        private System.Windows.Forms.CheckBox ckbFrom;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.CheckBox ckbTo;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Label lblBarcode;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.CheckBox ckbAccurate;
        private System.Windows.Forms.CheckBox ckbOnlyDiff;
        private System.Windows.Forms.DataGridView dgvData;
        private System.Windows.Forms.DataGridViewTextBoxColumn BillNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelfID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Barcode;
        private System.Windows.Forms.DataGridViewTextBoxColumn goodsname;
        private System.Windows.Forms.DataGridViewTextBoxColumn spec;
        private System.Windows.Forms.DataGridViewTextBoxColumn units;
        private System.Windows.Forms.DataGridViewTextBoxColumn batch;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProductDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExpireDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn stockqty;
        private System.Windows.Forms.DataGridViewTextBoxColumn checkqty;
        private System.Windows.Forms.DataGridViewTextBoxColumn diffqty;
        private System.Windows.Forms.DataGridViewTextBoxColumn inprice;
        private System.Windows.Forms.DataGridViewTextBoxColumn outprice;
        private System.Windows.Forms.DataGridViewTextBoxColumn cremark;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.SaveFileDialog sfdExport;
    }
}
