namespace Boundary.STK
{
    partial class frmGoodsQuery2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGoodsQuery2));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsBtnQuery = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExit = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblBarcode = new System.Windows.Forms.Label();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.lblSelfID = new System.Windows.Forms.Label();
            this.txtSelfID = new System.Windows.Forms.TextBox();
            this.lblBatch = new System.Windows.Forms.Label();
            this.txtBatch = new System.Windows.Forms.TextBox();
            this.dgvData = new System.Windows.Forms.DataGridView();
            this.cgoodsID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbarcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cgoodsname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cspec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cunits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.famount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.finprice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.foutprice_1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.foutprice_2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cBatch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cProductDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cExpireDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cstock = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cvender = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.corigin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cremark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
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
            // tsbtnExit
            // 
            resources.ApplyResources(this.tsbtnExit, "tsbtnExit");
            this.tsbtnExit.Name = "tsbtnExit";
            this.tsbtnExit.Click += new System.EventHandler(this.tsbtnExit_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtBatch);
            this.groupBox1.Controls.Add(this.lblBatch);
            this.groupBox1.Controls.Add(this.txtSelfID);
            this.groupBox1.Controls.Add(this.lblSelfID);
            this.groupBox1.Controls.Add(this.txtBarcode);
            this.groupBox1.Controls.Add(this.lblBarcode);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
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
            // lblSelfID
            // 
            resources.ApplyResources(this.lblSelfID, "lblSelfID");
            this.lblSelfID.Name = "lblSelfID";
            // 
            // txtSelfID
            // 
            resources.ApplyResources(this.txtSelfID, "txtSelfID");
            this.txtSelfID.Name = "txtSelfID";
            // 
            // lblBatch
            // 
            resources.ApplyResources(this.lblBatch, "lblBatch");
            this.lblBatch.Name = "lblBatch";
            // 
            // txtBatch
            // 
            resources.ApplyResources(this.txtBatch, "txtBatch");
            this.txtBatch.Name = "txtBatch";
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.ReadOnly = true;
            resources.ApplyResources(this.dgvData, "dgvData");
            this.dgvData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cgoodsID,
            this.cbarcode,
            this.cgoodsname,
            this.cspec,
            this.cunits,
            this.famount,
            this.finprice,
            this.foutprice_1,
            this.foutprice_2,
            this.cBatch,
            this.cProductDate,
            this.cExpireDate,
            this.cstock,
            this.cvender,
            this.corigin,
            this.cremark});
            this.dgvData.Name = "dgvData";
            this.dgvData.RowTemplate.Height = 20;
            // 
            // cgoodsID
            // 
            this.cgoodsID.DataPropertyName = "cgoodsID";
            resources.ApplyResources(this.cgoodsID, "cgoodsID");
            this.cgoodsID.Name = "cgoodsID";
            this.cgoodsID.ReadOnly = true;
            // 
            // cbarcode
            // 
            this.cbarcode.DataPropertyName = "cbarcode";
            resources.ApplyResources(this.cbarcode, "cbarcode");
            this.cbarcode.Name = "cbarcode";
            this.cbarcode.ReadOnly = true;
            // 
            // cgoodsname
            // 
            this.cgoodsname.DataPropertyName = "cgoodsname";
            resources.ApplyResources(this.cgoodsname, "cgoodsname");
            this.cgoodsname.Name = "cgoodsname";
            this.cgoodsname.ReadOnly = true;
            // 
            // cspec
            // 
            this.cspec.DataPropertyName = "cspec";
            resources.ApplyResources(this.cspec, "cspec");
            this.cspec.Name = "cspec";
            this.cspec.ReadOnly = true;
            // 
            // cunits
            // 
            this.cunits.DataPropertyName = "cunits";
            resources.ApplyResources(this.cunits, "cunits");
            this.cunits.Name = "cunits";
            this.cunits.ReadOnly = true;
            // 
            // famount
            // 
            this.famount.DataPropertyName = "famount";
            resources.ApplyResources(this.famount, "famount");
            this.famount.Name = "famount";
            this.famount.ReadOnly = true;
            // 
            // finprice
            // 
            this.finprice.DataPropertyName = "finprice";
            resources.ApplyResources(this.finprice, "finprice");
            this.finprice.Name = "finprice";
            this.finprice.ReadOnly = true;
            // 
            // foutprice_1
            // 
            this.foutprice_1.DataPropertyName = "foutprice_1";
            resources.ApplyResources(this.foutprice_1, "foutprice_1");
            this.foutprice_1.Name = "foutprice_1";
            this.foutprice_1.ReadOnly = true;
            // 
            // foutprice_2
            // 
            this.foutprice_2.DataPropertyName = "foutprice_2";
            resources.ApplyResources(this.foutprice_2, "foutprice_2");
            this.foutprice_2.Name = "foutprice_2";
            this.foutprice_2.ReadOnly = true;
            // 
            // cBatch
            // 
            this.cBatch.DataPropertyName = "cBatch";
            resources.ApplyResources(this.cBatch, "cBatch");
            this.cBatch.Name = "cBatch";
            this.cBatch.ReadOnly = true;
            // 
            // cProductDate
            // 
            this.cProductDate.DataPropertyName = "cProductDate";
            resources.ApplyResources(this.cProductDate, "cProductDate");
            this.cProductDate.Name = "cProductDate";
            this.cProductDate.ReadOnly = true;
            // 
            // cExpireDate
            // 
            this.cExpireDate.DataPropertyName = "cExpireDate";
            resources.ApplyResources(this.cExpireDate, "cExpireDate");
            this.cExpireDate.Name = "cExpireDate";
            this.cExpireDate.ReadOnly = true;
            // 
            // cstock
            // 
            this.cstock.DataPropertyName = "cstock";
            resources.ApplyResources(this.cstock, "cstock");
            this.cstock.Name = "cstock";
            this.cstock.ReadOnly = true;
            // 
            // cvender
            // 
            this.cvender.DataPropertyName = "cvender";
            resources.ApplyResources(this.cvender, "cvender");
            this.cvender.Name = "cvender";
            this.cvender.ReadOnly = true;
            // 
            // corigin
            // 
            this.corigin.DataPropertyName = "corigin";
            resources.ApplyResources(this.corigin, "corigin");
            this.corigin.Name = "corigin";
            this.corigin.ReadOnly = true;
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
            // frmGoodsQuery2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "frmGoodsQuery2";
            this.Load += new System.EventHandler(this.frmGoodsQuery2_Load);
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
        private System.Windows.Forms.ToolStripButton tsbtnExit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblBarcode;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.Label lblSelfID;
        private System.Windows.Forms.TextBox txtSelfID;
        private System.Windows.Forms.Label lblBatch;
        private System.Windows.Forms.TextBox txtBatch;
        private System.Windows.Forms.DataGridView dgvData;
        private System.Windows.Forms.DataGridViewTextBoxColumn cgoodsID;
        private System.Windows.Forms.DataGridViewTextBoxColumn cbarcode;
        private System.Windows.Forms.DataGridViewTextBoxColumn cgoodsname;
        private System.Windows.Forms.DataGridViewTextBoxColumn cspec;
        private System.Windows.Forms.DataGridViewTextBoxColumn cunits;
        private System.Windows.Forms.DataGridViewTextBoxColumn famount;
        private System.Windows.Forms.DataGridViewTextBoxColumn finprice;
        private System.Windows.Forms.DataGridViewTextBoxColumn foutprice_1;
        private System.Windows.Forms.DataGridViewTextBoxColumn foutprice_2;
        private System.Windows.Forms.DataGridViewTextBoxColumn cBatch;
        private System.Windows.Forms.DataGridViewTextBoxColumn cProductDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn cExpireDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn cstock;
        private System.Windows.Forms.DataGridViewTextBoxColumn cvender;
        private System.Windows.Forms.DataGridViewTextBoxColumn corigin;
        private System.Windows.Forms.DataGridViewTextBoxColumn cremark;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    }
}
