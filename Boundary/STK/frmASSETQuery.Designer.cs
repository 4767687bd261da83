namespace Boundary.STK
{
    partial class frmASSETQuery
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsBtnQuery;
        private System.Windows.Forms.ToolStripButton tsbtnExport;
        private System.Windows.Forms.ToolStripButton tsbtnDelete;
        private System.Windows.Forms.ToolStripButton tsbtnExit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckbFrom;
        private System.Windows.Forms.CheckBox ckbTo;
        private System.Windows.Forms.CheckBox ckbBuyFrom;
        private System.Windows.Forms.CheckBox ckbBuyTo;
        private System.Windows.Forms.CheckBox ckbUseFrom;
        private System.Windows.Forms.CheckBox ckbUseTo;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.DateTimePicker dtpBuyFrom;
        private System.Windows.Forms.DateTimePicker dtpBuyTo;
        private System.Windows.Forms.DateTimePicker dtpUseFrom;
        private System.Windows.Forms.DateTimePicker dtpUseTo;
        private System.Windows.Forms.Label lblBarcode;
        private System.Windows.Forms.Label lblStock;
        private System.Windows.Forms.Label lblBatch;
        protected System.Windows.Forms.Label lblBill;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.TextBox txtbBatch;
        private System.Windows.Forms.ComboBox cmbStock;
        protected System.Windows.Forms.ComboBox cmbBill;
        private System.Windows.Forms.CheckBox ckbAccurate;
        private System.Windows.Forms.DataGridView dgvData;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSelfID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBarcode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colgoodsname;
        private System.Windows.Forms.DataGridViewTextBoxColumn colspec;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStock;
        private System.Windows.Forms.DataGridViewTextBoxColumn colbatch;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOPer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colvender;
        private System.Windows.Forms.DataGridViewTextBoxColumn colunits;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProductDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExpireDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colflagname;
        private System.Windows.Forms.DataGridViewTextBoxColumn colremark;
        private System.Windows.Forms.DataGridViewTextBoxColumn colstockqty;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBill;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMachineNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOPTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn colReceive;
        private System.Windows.Forms.DataGridViewTextBoxColumn FID;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.SaveFileDialog sfdExport;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmASSETQuery));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsBtnQuery = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExport = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDelete = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExit = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckbFrom = new System.Windows.Forms.CheckBox();
            this.ckbTo = new System.Windows.Forms.CheckBox();
            this.ckbBuyFrom = new System.Windows.Forms.CheckBox();
            this.ckbBuyTo = new System.Windows.Forms.CheckBox();
            this.ckbUseFrom = new System.Windows.Forms.CheckBox();
            this.ckbUseTo = new System.Windows.Forms.CheckBox();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.dtpBuyFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpBuyTo = new System.Windows.Forms.DateTimePicker();
            this.dtpUseFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpUseTo = new System.Windows.Forms.DateTimePicker();
            this.lblBarcode = new System.Windows.Forms.Label();
            this.lblStock = new System.Windows.Forms.Label();
            this.lblBatch = new System.Windows.Forms.Label();
            this.lblBill = new System.Windows.Forms.Label();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.txtbBatch = new System.Windows.Forms.TextBox();
            this.cmbStock = new System.Windows.Forms.ComboBox();
            this.cmbBill = new System.Windows.Forms.ComboBox();
            this.ckbAccurate = new System.Windows.Forms.CheckBox();
            this.dgvData = new System.Windows.Forms.DataGridView();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSelfID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBarcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colgoodsname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colspec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStock = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colbatch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colvender = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colunits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProductDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExpireDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colflagname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colremark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colstockqty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBill = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMachineNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOPTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReceive = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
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
            this.tsbtnDelete,
            this.tsbtnExit});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsBtnQuery
            // 
            this.tsBtnQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsBtnQuery, "tsBtnQuery");
            this.tsBtnQuery.Name = "tsBtnQuery";
            this.tsBtnQuery.Click += new System.EventHandler(this.tsBtnQuery_Click);
            // 
            // tsbtnExport
            // 
            this.tsbtnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsbtnExport, "tsbtnExport");
            this.tsbtnExport.Name = "tsbtnExport";
            this.tsbtnExport.Click += new System.EventHandler(this.tsbtnExport_Click);
            // 
            // tsbtnDelete
            // 
            this.tsbtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsbtnDelete, "tsbtnDelete");
            this.tsbtnDelete.Name = "tsbtnDelete";
            this.tsbtnDelete.Click += new System.EventHandler(this.tsbtnDelete_Click);
            // 
            // tsbtnExit
            // 
            this.tsbtnExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsbtnExit, "tsbtnExit");
            this.tsbtnExit.Name = "tsbtnExit";
            this.tsbtnExit.Click += new System.EventHandler(this.tsbtnExit_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckbFrom);
            this.groupBox1.Controls.Add(this.ckbTo);
            this.groupBox1.Controls.Add(this.ckbBuyFrom);
            this.groupBox1.Controls.Add(this.ckbBuyTo);
            this.groupBox1.Controls.Add(this.ckbUseFrom);
            this.groupBox1.Controls.Add(this.ckbUseTo);
            this.groupBox1.Controls.Add(this.dtpFrom);
            this.groupBox1.Controls.Add(this.dtpTo);
            this.groupBox1.Controls.Add(this.dtpBuyFrom);
            this.groupBox1.Controls.Add(this.dtpBuyTo);
            this.groupBox1.Controls.Add(this.dtpUseFrom);
            this.groupBox1.Controls.Add(this.dtpUseTo);
            this.groupBox1.Controls.Add(this.lblBarcode);
            this.groupBox1.Controls.Add(this.lblStock);
            this.groupBox1.Controls.Add(this.lblBatch);
            this.groupBox1.Controls.Add(this.lblBill);
            this.groupBox1.Controls.Add(this.txtBarcode);
            this.groupBox1.Controls.Add(this.txtbBatch);
            this.groupBox1.Controls.Add(this.cmbStock);
            this.groupBox1.Controls.Add(this.cmbBill);
            this.groupBox1.Controls.Add(this.ckbAccurate);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ckbFrom
            // 
            resources.ApplyResources(this.ckbFrom, "ckbFrom");
            this.ckbFrom.Name = "ckbFrom";
            this.ckbFrom.UseVisualStyleBackColor = true;
            this.ckbFrom.CheckedChanged += new System.EventHandler(this.ckbDate_CheckedChanged);
            // 
            // ckbTo
            // 
            resources.ApplyResources(this.ckbTo, "ckbTo");
            this.ckbTo.Name = "ckbTo";
            this.ckbTo.UseVisualStyleBackColor = true;
            this.ckbTo.CheckedChanged += new System.EventHandler(this.ckbDate_CheckedChanged);
            // 
            // ckbBuyFrom
            // 
            resources.ApplyResources(this.ckbBuyFrom, "ckbBuyFrom");
            this.ckbBuyFrom.Name = "ckbBuyFrom";
            this.ckbBuyFrom.UseVisualStyleBackColor = true;
            this.ckbBuyFrom.CheckedChanged += new System.EventHandler(this.ckbDate_CheckedChanged);
            // 
            // ckbBuyTo
            // 
            resources.ApplyResources(this.ckbBuyTo, "ckbBuyTo");
            this.ckbBuyTo.Name = "ckbBuyTo";
            this.ckbBuyTo.UseVisualStyleBackColor = true;
            this.ckbBuyTo.CheckedChanged += new System.EventHandler(this.ckbDate_CheckedChanged);
            // 
            // ckbUseFrom
            // 
            resources.ApplyResources(this.ckbUseFrom, "ckbUseFrom");
            this.ckbUseFrom.Name = "ckbUseFrom";
            this.ckbUseFrom.UseVisualStyleBackColor = true;
            this.ckbUseFrom.CheckedChanged += new System.EventHandler(this.ckbDate_CheckedChanged);
            // 
            // ckbUseTo
            // 
            resources.ApplyResources(this.ckbUseTo, "ckbUseTo");
            this.ckbUseTo.Name = "ckbUseTo";
            this.ckbUseTo.UseVisualStyleBackColor = true;
            this.ckbUseTo.CheckedChanged += new System.EventHandler(this.ckbDate_CheckedChanged);
            // 
            // dtpFrom
            // 
            resources.ApplyResources(this.dtpFrom, "dtpFrom");
            this.dtpFrom.CustomFormat = "yyyy-MM-dd";
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Name = "dtpFrom";
            // 
            // dtpTo
            // 
            resources.ApplyResources(this.dtpTo, "dtpTo");
            this.dtpTo.CustomFormat = "yyyy-MM-dd";
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Name = "dtpTo";
            // 
            // dtpBuyFrom
            // 
            resources.ApplyResources(this.dtpBuyFrom, "dtpBuyFrom");
            this.dtpBuyFrom.CustomFormat = "yyyy-MM-dd";
            this.dtpBuyFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBuyFrom.Name = "dtpBuyFrom";
            // 
            // dtpBuyTo
            // 
            resources.ApplyResources(this.dtpBuyTo, "dtpBuyTo");
            this.dtpBuyTo.CustomFormat = "yyyy-MM-dd";
            this.dtpBuyTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBuyTo.Name = "dtpBuyTo";
            // 
            // dtpUseFrom
            // 
            resources.ApplyResources(this.dtpUseFrom, "dtpUseFrom");
            this.dtpUseFrom.CustomFormat = "yyyy-MM-dd";
            this.dtpUseFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpUseFrom.Name = "dtpUseFrom";
            // 
            // dtpUseTo
            // 
            resources.ApplyResources(this.dtpUseTo, "dtpUseTo");
            this.dtpUseTo.CustomFormat = "yyyy-MM-dd";
            this.dtpUseTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpUseTo.Name = "dtpUseTo";
            // 
            // lblBarcode
            // 
            resources.ApplyResources(this.lblBarcode, "lblBarcode");
            this.lblBarcode.Name = "lblBarcode";
            // 
            // lblStock
            // 
            resources.ApplyResources(this.lblStock, "lblStock");
            this.lblStock.Name = "lblStock";
            // 
            // lblBatch
            // 
            resources.ApplyResources(this.lblBatch, "lblBatch");
            this.lblBatch.Name = "lblBatch";
            // 
            // lblBill
            // 
            resources.ApplyResources(this.lblBill, "lblBill");
            this.lblBill.Name = "lblBill";
            // 
            // txtBarcode
            // 
            resources.ApplyResources(this.txtBarcode, "txtBarcode");
            this.txtBarcode.Name = "txtBarcode";
            // 
            // txtbBatch
            // 
            resources.ApplyResources(this.txtbBatch, "txtbBatch");
            this.txtbBatch.Name = "txtbBatch";
            // 
            // cmbStock
            // 
            this.cmbStock.FormattingEnabled = true;
            resources.ApplyResources(this.cmbStock, "cmbStock");
            this.cmbStock.Name = "cmbStock";
            // 
            // cmbBill
            // 
            this.cmbBill.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBill, "cmbBill");
            this.cmbBill.Name = "cmbBill";
            // 
            // ckbAccurate
            // 
            resources.ApplyResources(this.ckbAccurate, "ckbAccurate");
            this.ckbAccurate.Name = "ckbAccurate";
            this.ckbAccurate.UseVisualStyleBackColor = true;
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colSelfID,
            this.colBarcode,
            this.colgoodsname,
            this.colspec,
            this.colAmount,
            this.colPrice,
            this.colStock,
            this.colbatch,
            this.colOPer,
            this.colvender,
            this.colunits,
            this.colProductDate,
            this.colExpireDate,
            this.colflagname,
            this.colremark,
            this.colstockqty,
            this.colBill,
            this.colMachineNo,
            this.colOPTime,
            this.colReceive,
            this.FID});
            resources.ApplyResources(this.dgvData, "dgvData");
            this.dgvData.Name = "dgvData";
            this.dgvData.ReadOnly = true;
            this.dgvData.RowTemplate.Height = 20;
            // 
            // colType
            // 
            this.colType.DataPropertyName = "Type";
            resources.ApplyResources(this.colType, "colType");
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            // 
            // colSelfID
            // 
            this.colSelfID.DataPropertyName = "SelfID";
            resources.ApplyResources(this.colSelfID, "colSelfID");
            this.colSelfID.Name = "colSelfID";
            this.colSelfID.ReadOnly = true;
            // 
            // colBarcode
            // 
            this.colBarcode.DataPropertyName = "Barcode";
            resources.ApplyResources(this.colBarcode, "colBarcode");
            this.colBarcode.Name = "colBarcode";
            this.colBarcode.ReadOnly = true;
            // 
            // colgoodsname
            // 
            this.colgoodsname.DataPropertyName = "goodsname";
            resources.ApplyResources(this.colgoodsname, "colgoodsname");
            this.colgoodsname.Name = "colgoodsname";
            this.colgoodsname.ReadOnly = true;
            // 
            // colspec
            // 
            this.colspec.DataPropertyName = "spec";
            resources.ApplyResources(this.colspec, "colspec");
            this.colspec.Name = "colspec";
            this.colspec.ReadOnly = true;
            // 
            // colAmount
            // 
            this.colAmount.DataPropertyName = "Amount";
            resources.ApplyResources(this.colAmount, "colAmount");
            this.colAmount.Name = "colAmount";
            this.colAmount.ReadOnly = true;
            // 
            // colPrice
            // 
            this.colPrice.DataPropertyName = "Price";
            resources.ApplyResources(this.colPrice, "colPrice");
            this.colPrice.Name = "colPrice";
            this.colPrice.ReadOnly = true;
            // 
            // colStock
            // 
            this.colStock.DataPropertyName = "Stock";
            resources.ApplyResources(this.colStock, "colStock");
            this.colStock.Name = "colStock";
            this.colStock.ReadOnly = true;
            // 
            // colbatch
            // 
            this.colbatch.DataPropertyName = "batch";
            resources.ApplyResources(this.colbatch, "colbatch");
            this.colbatch.Name = "colbatch";
            this.colbatch.ReadOnly = true;
            // 
            // colOPer
            // 
            this.colOPer.DataPropertyName = "OPer";
            resources.ApplyResources(this.colOPer, "colOPer");
            this.colOPer.Name = "colOPer";
            this.colOPer.ReadOnly = true;
            // 
            // colvender
            // 
            this.colvender.DataPropertyName = "vender";
            resources.ApplyResources(this.colvender, "colvender");
            this.colvender.Name = "colvender";
            this.colvender.ReadOnly = true;
            // 
            // colunits
            // 
            this.colunits.DataPropertyName = "units";
            resources.ApplyResources(this.colunits, "colunits");
            this.colunits.Name = "colunits";
            this.colunits.ReadOnly = true;
            // 
            // colProductDate
            // 
            this.colProductDate.DataPropertyName = "ProductDate";
            resources.ApplyResources(this.colProductDate, "colProductDate");
            this.colProductDate.Name = "colProductDate";
            this.colProductDate.ReadOnly = true;
            // 
            // colExpireDate
            // 
            this.colExpireDate.DataPropertyName = "ExpireDate";
            resources.ApplyResources(this.colExpireDate, "colExpireDate");
            this.colExpireDate.Name = "colExpireDate";
            this.colExpireDate.ReadOnly = true;
            // 
            // colflagname
            // 
            this.colflagname.DataPropertyName = "flagname";
            resources.ApplyResources(this.colflagname, "colflagname");
            this.colflagname.Name = "colflagname";
            this.colflagname.ReadOnly = true;
            // 
            // colremark
            // 
            this.colremark.DataPropertyName = "remark";
            resources.ApplyResources(this.colremark, "colremark");
            this.colremark.Name = "colremark";
            this.colremark.ReadOnly = true;
            // 
            // colstockqty
            // 
            this.colstockqty.DataPropertyName = "stockqty";
            resources.ApplyResources(this.colstockqty, "colstockqty");
            this.colstockqty.Name = "colstockqty";
            this.colstockqty.ReadOnly = true;
            // 
            // colBill
            // 
            this.colBill.DataPropertyName = "Bill";
            resources.ApplyResources(this.colBill, "colBill");
            this.colBill.Name = "colBill";
            this.colBill.ReadOnly = true;
            // 
            // colMachineNo
            // 
            this.colMachineNo.DataPropertyName = "MachineNo";
            resources.ApplyResources(this.colMachineNo, "colMachineNo");
            this.colMachineNo.Name = "colMachineNo";
            this.colMachineNo.ReadOnly = true;
            // 
            // colOPTime
            // 
            this.colOPTime.DataPropertyName = "OPTime";
            resources.ApplyResources(this.colOPTime, "colOPTime");
            this.colOPTime.Name = "colOPTime";
            this.colOPTime.ReadOnly = true;
            // 
            // colReceive
            // 
            this.colReceive.DataPropertyName = "Receive";
            resources.ApplyResources(this.colReceive, "colReceive");
            this.colReceive.Name = "colReceive";
            this.colReceive.ReadOnly = true;
            // 
            // FID
            // 
            this.FID.DataPropertyName = "FID";
            resources.ApplyResources(this.FID, "FID");
            this.FID.Name = "FID";
            this.FID.ReadOnly = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // 
            // sfdExport
            // 
            this.sfdExport.DefaultExt = "xls";
            resources.ApplyResources(this.sfdExport, "sfdExport");
            // 
            // frmASSETQuery
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "frmASSETQuery";
            this.Load += new System.EventHandler(this.frmASSETQuery_Load);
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
    }
}
