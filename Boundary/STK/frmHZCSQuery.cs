/*
 * Provides a query screen over scanned stock records: the filter controls are turned into
 * "*"-defaulted arguments, sent to a ClsScanDataControl instance, and the resulting table is kept
 * in dtData and bound to the grid. The Query and Save buttons call getQueryData first, and so does
 * Export for a full stocktake, so dtData reflects the filters at the moment of the click rather
 * than what the grid shows; a partial-stocktake export loads dtData from getqryTakeStock instead.
 * Export writes dtData in the file type configured for the export key. Save pushes each row to a
 * business database and then deletes the matching local records. The static connection in
 * ClsGlobal is created on demand by the setup, save and query paths and reused afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Boundary.STK
{
	/// <summary>
	/// Apart from its controls, the form keeps only dtData between actions; each action rebuilds
	/// its filter from the controls at the moment it runs.
	/// </summary>
	public class frmHZCSQuery : System.Windows.Forms.Form
	{

		/// <summary>
		/// Owns timer1 and both context menus, because they are created with this container, so
		/// Dispose releases them with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region 窗体变量定义
		#region 控件声明
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
		private System.Windows.Forms.ToolStripButton tsbtnExit;
		private System.Windows.Forms.ToolStripButton tsbtnDelete;
        private System.Windows.Forms.ToolStripMenuItem disableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableToolStripMenuItem2;
        private System.Windows.Forms.ToolStripButton tsbtnExport;
        private System.Windows.Forms.ToolStripButton tsBtnQuery;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// When unchecked, the upper date bound is sent as "*" to every query and delete call,
        /// whatever dtpTo shows.
        /// </summary>
        private System.Windows.Forms.CheckBox ckbTo;
        /// <summary>
        /// When unchecked, the lower date bound is sent as "*", whatever dtpFrom shows.
        /// </summary>
        private System.Windows.Forms.CheckBox ckbFrom;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label lblActualDate;
        private System.Windows.Forms.Label lblBarcode;
        private System.Windows.Forms.TextBox txtBarcode;
        /// <summary>
        /// Its selected index is passed as the statistic type to GetQueryData. Index 1 also
        /// attaches the row-delete menu and makes Save update the use flag by FID.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbStatisticType;
        /// <summary>
        /// Filled at load from getChannel with "*" first. Its Text, not its index, is what the
        /// query and delete calls receive.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbChannel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripButton tsBtnSetup;
        private System.Windows.Forms.ToolStripButton tsBtnSetupFile;
        private System.Windows.Forms.ToolStripButton tsBtnSaveDB;
        /// <summary>
        /// Its trimmed text is the batch filter in query and delete calls.
        /// </summary>
        private System.Windows.Forms.TextBox txtbBatch;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.SaveFileDialog sfdExport;
        /// <summary>
        /// Its Checked value is passed unchanged to both GetQueryData and DeleteQueryData, so query
        /// and delete apply the same matching.
        /// </summary>
        private System.Windows.Forms.CheckBox ckbAccurate;
        private System.Windows.Forms.DataGridView dgvData;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Holds three entries. A switch repeated in query, delete and save maps index 0, 1 and 2
        /// to "*", "Y" and "N".
        /// </summary>
        private System.Windows.Forms.ComboBox cmbUseFlag;
        /// <summary>
        /// Red status label that shows SumNum, the count of rows that failed to save.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        /// <summary>
        /// Assigned to the grid only after a mode-1 query that returns rows; otherwise the grid has
        /// no context menu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        /// <summary>
        /// Has no Click handler, so choosing it only closes the menu.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn nType;
        private System.Windows.Forms.DataGridViewTextBoxColumn SumAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn nSubType;
        private System.Windows.Forms.DataGridViewTextBoxColumn cBarcode;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelfID;
        private System.Windows.Forms.DataGridViewTextBoxColumn QBarcode;

        private System.Windows.Forms.DataGridViewTextBoxColumn cbatch;
		private System.Windows.Forms.DataGridViewTextBoxColumn nAmount;
		private System.Windows.Forms.DataGridViewTextBoxColumn nPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn goodsname;
		private System.Windows.Forms.DataGridViewTextBoxColumn spec;
		private System.Windows.Forms.DataGridViewTextBoxColumn units;
		private System.Windows.Forms.DataGridViewTextBoxColumn ProductDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn ExpireDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn MachineNo;
		private System.Windows.Forms.DataGridViewTextBoxColumn OPTime;
		private System.Windows.Forms.DataGridViewTextBoxColumn dtReceive;
		private System.Windows.Forms.DataGridViewTextBoxColumn cBill;
		private System.Windows.Forms.DataGridViewTextBoxColumn cComrade;
		private System.Windows.Forms.DataGridViewTextBoxColumn cStock;
		private System.Windows.Forms.DataGridViewTextBoxColumn cOperator;
		private System.Windows.Forms.DataGridViewTextBoxColumn nChannel;
		private System.Windows.Forms.DataGridViewTextBoxColumn nPort;
		private System.Windows.Forms.DataGridViewTextBoxColumn Scanner;
		private System.Windows.Forms.DataGridViewTextBoxColumn cRemark1;
		private System.Windows.Forms.DataGridViewTextBoxColumn cRemark2;
		private System.Windows.Forms.DataGridViewTextBoxColumn cRemark3;
		private System.Windows.Forms.DataGridViewTextBoxColumn ID;
		/// <summary>
		/// tsmiDelete_Click looks this column up by the name "FID", so renaming it breaks row
		/// deletion.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn FID;
		
		/// <summary>
		/// Handles every read, delete, save and flag update of scan data on this form.
		/// </summary>
		private Control.STK.ClsScanDataControl objControl = new Control.STK.ClsScanDataControl();
		#endregion
		#region 自定义变量声明
		/// <summary>
		/// Created on the first Load and kept for the life of the form.
		/// </summary>
		private Boundary.BRATANIA.ClsFormProcess2 pClsFormProcess;
		#endregion
		#endregion

		#region 窗体变量声明
		/// <summary>
		/// Null until the first query. It is replaced by each getQueryData call and by the
		/// partial-stocktake export, and Save iterates over whatever it holds after its own
		/// re-query.
		/// </summary>
		private System.Data.DataTable dtData;
		/// <summary>
		/// Supplies the hidden-field list used at load and the file type, separator and title
		/// settings used by export.
		/// </summary>
		private Control.STK.ClsFileFormatControl objFileFormatControl = new Control.STK.ClsFileFormatControl();
		/// <summary>
		/// Writes the export output, whether a file, the clipboard or the cursor target.
		/// </summary>
		protected Control.STK.ClsFileOPControl objFileOPControl = new Control.STK.ClsFileOPControl();
		#endregion

		/// <summary>
		/// Disposes the components container, and with it the timer and menus, before the base form
		/// cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the controls, applies text and layout from the form's resources, and wires the
		/// handlers. Each grid column binds by DataPropertyName to a column of the query table, for
		/// example nType to "Type" and FID to "FID".
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHZCSQuery));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.tsBtnQuery = new System.Windows.Forms.ToolStripButton();
			this.tsBtnSetupFile = new System.Windows.Forms.ToolStripButton();
			this.tsbtnExport = new System.Windows.Forms.ToolStripButton();
			this.tsBtnSetup = new System.Windows.Forms.ToolStripButton();
			this.tsBtnSaveDB = new System.Windows.Forms.ToolStripButton();
			this.tsbtnDelete = new System.Windows.Forms.ToolStripButton();
			this.tsbtnExit = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.disableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.enableToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.cmbUseFlag = new System.Windows.Forms.ComboBox();
			this.dtpTo = new System.Windows.Forms.DateTimePicker();
			this.ckbAccurate = new System.Windows.Forms.CheckBox();
			this.txtbBatch = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.dtpFrom = new System.Windows.Forms.DateTimePicker();
			this.cmbChannel = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbStatisticType = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtBarcode = new System.Windows.Forms.TextBox();
			this.lblBarcode = new System.Windows.Forms.Label();
			this.ckbTo = new System.Windows.Forms.CheckBox();
			this.ckbFrom = new System.Windows.Forms.CheckBox();
			this.lblActualDate = new System.Windows.Forms.Label();
			this.dgvData = new System.Windows.Forms.DataGridView();
			this.sfdExport = new System.Windows.Forms.SaveFileDialog();
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiCancel = new System.Windows.Forms.ToolStripMenuItem();
			this.nType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SumAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nSubType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cBarcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SelfID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.QBarcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cbatch = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.goodsname = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.spec = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.units = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ProductDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ExpireDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.MachineNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.OPTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dtReceive = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cBill = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cComrade = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cStock = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cOperator = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Scanner = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cRemark1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cRemark2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cRemark3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.statusStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
			this.contextMenuStrip2.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel3,
			this.toolStripStatusLabel4,
			this.toolStripStatusLabel1,
			this.toolStripStatusLabel2});
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Name = "statusStrip1";
			// 
			// toolStripStatusLabel3
			// 
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
			this.toolStripStatusLabel3.Spring = true;
			// 
			// toolStripStatusLabel4
			// 
			resources.ApplyResources(this.toolStripStatusLabel4, "toolStripStatusLabel4");
			this.toolStripStatusLabel4.ForeColor = System.Drawing.Color.Red;
			this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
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
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(35, 35);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripLabel2,
			this.tsBtnQuery,
			this.tsBtnSetupFile,
			this.tsbtnExport,
			this.tsBtnSetup,
			this.tsBtnSaveDB,
			this.tsbtnDelete,
			this.tsbtnExit,
			this.toolStripLabel1});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
			// 
			// tsBtnQuery
			// 
			this.tsBtnQuery.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			resources.ApplyResources(this.tsBtnQuery, "tsBtnQuery");
			this.tsBtnQuery.Name = "tsBtnQuery";
			this.tsBtnQuery.Click += new System.EventHandler(this.tsBtnQuery_Click);
			// 
			// tsBtnSetupFile
			// 
			resources.ApplyResources(this.tsBtnSetupFile, "tsBtnSetupFile");
			this.tsBtnSetupFile.Name = "tsBtnSetupFile";
			this.tsBtnSetupFile.Click += new System.EventHandler(this.tsBtnSetupFile_Click);
			// 
			// tsbtnExport
			// 
			resources.ApplyResources(this.tsbtnExport, "tsbtnExport");
			this.tsbtnExport.Name = "tsbtnExport";
			this.tsbtnExport.Click += new System.EventHandler(this.tsbtnExport_Click);
			// 
			// tsBtnSetup
			// 
			this.tsBtnSetup.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			resources.ApplyResources(this.tsBtnSetup, "tsBtnSetup");
			this.tsBtnSetup.Name = "tsBtnSetup";
			this.tsBtnSetup.Click += new System.EventHandler(this.tsBtnSetup_Click);
			// 
			// tsBtnSaveDB
			// 
			resources.ApplyResources(this.tsBtnSaveDB, "tsBtnSaveDB");
			this.tsBtnSaveDB.Name = "tsBtnSaveDB";
			this.tsBtnSaveDB.Click += new System.EventHandler(this.tsBtnSaveDB_Click);
			// 
			// tsbtnDelete
			// 
			resources.ApplyResources(this.tsbtnDelete, "tsbtnDelete");
			this.tsbtnDelete.Name = "tsbtnDelete";
			this.tsbtnDelete.Click += new System.EventHandler(this.tsbtnDelete_Click);
			// 
			// tsbtnExit
			// 
			resources.ApplyResources(this.tsbtnExit, "tsbtnExit");
			this.tsbtnExit.Name = "tsbtnExit";
			this.tsbtnExit.Click += new System.EventHandler(this.tsbtnExit_Click);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.clearToolStripMenuItem,
			this.clearAllToolStripMenuItem,
			this.disableToolStripMenuItem,
			this.enableToolStripMenuItem2});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			// 
			// clearToolStripMenuItem
			// 
			this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
			resources.ApplyResources(this.clearToolStripMenuItem, "clearToolStripMenuItem");
			// 
			// clearAllToolStripMenuItem
			// 
			this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
			resources.ApplyResources(this.clearAllToolStripMenuItem, "clearAllToolStripMenuItem");
			// 
			// disableToolStripMenuItem
			// 
			this.disableToolStripMenuItem.Name = "disableToolStripMenuItem";
			resources.ApplyResources(this.disableToolStripMenuItem, "disableToolStripMenuItem");
			// 
			// enableToolStripMenuItem2
			// 
			this.enableToolStripMenuItem2.Name = "enableToolStripMenuItem2";
			resources.ApplyResources(this.enableToolStripMenuItem2, "enableToolStripMenuItem2");
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.cmbUseFlag);
			this.groupBox1.Controls.Add(this.dtpTo);
			this.groupBox1.Controls.Add(this.ckbAccurate);
			this.groupBox1.Controls.Add(this.txtbBatch);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.dtpFrom);
			this.groupBox1.Controls.Add(this.cmbChannel);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.cmbStatisticType);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtBarcode);
			this.groupBox1.Controls.Add(this.lblBarcode);
			this.groupBox1.Controls.Add(this.ckbTo);
			this.groupBox1.Controls.Add(this.ckbFrom);
			this.groupBox1.Controls.Add(this.lblActualDate);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// cmbUseFlag
			// 
			this.cmbUseFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbUseFlag, "cmbUseFlag");
			this.cmbUseFlag.Items.AddRange(new object[] {
			resources.GetString("cmbUseFlag.Items"),
			resources.GetString("cmbUseFlag.Items1"),
			resources.GetString("cmbUseFlag.Items2")});
			this.cmbUseFlag.Name = "cmbUseFlag";
			// 
			// dtpTo
			// 
			resources.ApplyResources(this.dtpTo, "dtpTo");
			this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpTo.Name = "dtpTo";
			// 
			// ckbAccurate
			// 
			resources.ApplyResources(this.ckbAccurate, "ckbAccurate");
			this.ckbAccurate.Name = "ckbAccurate";
			this.ckbAccurate.UseVisualStyleBackColor = true;
			// 
			// txtbBatch
			// 
			resources.ApplyResources(this.txtbBatch, "txtbBatch");
			this.txtbBatch.Name = "txtbBatch";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// dtpFrom
			// 
			resources.ApplyResources(this.dtpFrom, "dtpFrom");
			this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpFrom.Name = "dtpFrom";
			// 
			// cmbChannel
			// 
			this.cmbChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbChannel, "cmbChannel");
			this.cmbChannel.Items.AddRange(new object[] {
			resources.GetString("cmbChannel.Items")});
			this.cmbChannel.Name = "cmbChannel";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// cmbStatisticType
			// 
			this.cmbStatisticType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbStatisticType, "cmbStatisticType");
			this.cmbStatisticType.Items.AddRange(new object[] {
			resources.GetString("cmbStatisticType.Items"),
			resources.GetString("cmbStatisticType.Items1")});
			this.cmbStatisticType.Name = "cmbStatisticType";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// txtBarcode
			// 
			resources.ApplyResources(this.txtBarcode, "txtBarcode");
			this.txtBarcode.Name = "txtBarcode";
			// 
			// lblBarcode
			// 
			resources.ApplyResources(this.lblBarcode, "lblBarcode");
			this.lblBarcode.Name = "lblBarcode";
			// 
			// ckbTo
			// 
			resources.ApplyResources(this.ckbTo, "ckbTo");
			this.ckbTo.Name = "ckbTo";
			this.ckbTo.CheckedChanged += new System.EventHandler(this.ckbTo_CheckedChanged);
			// 
			// ckbFrom
			// 
			resources.ApplyResources(this.ckbFrom, "ckbFrom");
			this.ckbFrom.Name = "ckbFrom";
			this.ckbFrom.CheckedChanged += new System.EventHandler(this.ckbFrom_CheckedChanged);
			// 
			// lblActualDate
			// 
			resources.ApplyResources(this.lblActualDate, "lblActualDate");
			this.lblActualDate.Name = "lblActualDate";
			// 
			// dgvData
			// 
			this.dgvData.AllowUserToAddRows = false;
			this.dgvData.AllowUserToDeleteRows = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Desktop;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.dgvData, "dgvData");
			this.dgvData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.nType,
			this.SumAmount,
			this.nSubType,
			this.cBarcode,
			this.SelfID,
			this.QBarcode,
			this.cbatch,
			this.nAmount,
			this.nPrice,
			this.goodsname,
			this.spec,
			this.units,
			this.ProductDate,
			this.ExpireDate,
			this.MachineNo,
			this.OPTime,
			this.dtReceive,
			this.cBill,
			this.cComrade,
			this.cStock,
			this.cOperator,
			this.nChannel,
			this.nPort,
			this.Scanner,
			this.cRemark1,
			this.cRemark2,
			this.cRemark3,
			this.ID,
			this.FID});
			this.dgvData.Name = "dgvData";
			this.dgvData.RowTemplate.Height = 20;
			this.dgvData.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvData_CellContentClick);
			// 
			// sfdExport
			// 
			this.sfdExport.FileName = "Export";
			resources.ApplyResources(this.sfdExport, "sfdExport");
			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiDelete,
			this.tsmiCancel});
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
			// 
			// tsmiDelete
			// 
			this.tsmiDelete.Name = "tsmiDelete";
			resources.ApplyResources(this.tsmiDelete, "tsmiDelete");
			this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
			// 
			// tsmiCancel
			// 
			this.tsmiCancel.Name = "tsmiCancel";
			resources.ApplyResources(this.tsmiCancel, "tsmiCancel");
			// 
			// nType
			// 
			this.nType.DataPropertyName = "Type";
			resources.ApplyResources(this.nType, "nType");
			this.nType.Name = "nType";
			this.nType.ReadOnly = true;
			// 
			// SumAmount
			// 
			this.SumAmount.DataPropertyName = "SumAmount";
			resources.ApplyResources(this.SumAmount, "SumAmount");
			this.SumAmount.Name = "SumAmount";
			this.SumAmount.ReadOnly = true;
			// 
			// nSubType
			// 
			this.nSubType.DataPropertyName = "SubType";
			resources.ApplyResources(this.nSubType, "nSubType");
			this.nSubType.Name = "nSubType";
			this.nSubType.ReadOnly = true;
			this.nSubType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// cBarcode
			// 
			this.cBarcode.DataPropertyName = "Barcode";
			resources.ApplyResources(this.cBarcode, "cBarcode");
			this.cBarcode.Name = "cBarcode";
			this.cBarcode.ReadOnly = true;
			// 
			// SelfID
			// 
			this.SelfID.DataPropertyName = "SelfID";
			resources.ApplyResources(this.SelfID, "SelfID");
			this.SelfID.Name = "SelfID";
			// 
			// QBarcode
			// 
			this.QBarcode.DataPropertyName = "QBarcode";
			resources.ApplyResources(this.QBarcode, "QBarcode");
			this.QBarcode.Name = "QBarcode";
			// 
			// cbatch
			// 
			this.cbatch.DataPropertyName = "Batch";
			resources.ApplyResources(this.cbatch, "cbatch");
			this.cbatch.Name = "cbatch";
			this.cbatch.ReadOnly = true;
			// 
			// nAmount
			// 
			this.nAmount.DataPropertyName = "Amount";
			resources.ApplyResources(this.nAmount, "nAmount");
			this.nAmount.MaxInputLength = 14;
			this.nAmount.Name = "nAmount";
			this.nAmount.ReadOnly = true;
			this.nAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// nPrice
			// 
			this.nPrice.DataPropertyName = "Price";
			resources.ApplyResources(this.nPrice, "nPrice");
			this.nPrice.Name = "nPrice";
			this.nPrice.ReadOnly = true;
			this.nPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
			// MachineNo
			// 
			this.MachineNo.DataPropertyName = "MachineNo";
			resources.ApplyResources(this.MachineNo, "MachineNo");
			this.MachineNo.Name = "MachineNo";
			this.MachineNo.ReadOnly = true;
			// 
			// OPTime
			// 
			this.OPTime.DataPropertyName = "OPTime";
			resources.ApplyResources(this.OPTime, "OPTime");
			this.OPTime.Name = "OPTime";
			this.OPTime.ReadOnly = true;
			// 
			// dtReceive
			// 
			this.dtReceive.DataPropertyName = "Receive";
			resources.ApplyResources(this.dtReceive, "dtReceive");
			this.dtReceive.MaxInputLength = 30;
			this.dtReceive.Name = "dtReceive";
			this.dtReceive.ReadOnly = true;
			this.dtReceive.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// cBill
			// 
			this.cBill.DataPropertyName = "Bill";
			resources.ApplyResources(this.cBill, "cBill");
			this.cBill.Name = "cBill";
			this.cBill.ReadOnly = true;
			// 
			// cComrade
			// 
			this.cComrade.DataPropertyName = "Comrade";
			resources.ApplyResources(this.cComrade, "cComrade");
			this.cComrade.Name = "cComrade";
			this.cComrade.ReadOnly = true;
			// 
			// cStock
			// 
			this.cStock.DataPropertyName = "Stock";
			resources.ApplyResources(this.cStock, "cStock");
			this.cStock.Name = "cStock";
			this.cStock.ReadOnly = true;
			// 
			// cOperator
			// 
			this.cOperator.DataPropertyName = "Operator";
			resources.ApplyResources(this.cOperator, "cOperator");
			this.cOperator.Name = "cOperator";
			this.cOperator.ReadOnly = true;
			// 
			// nChannel
			// 
			this.nChannel.DataPropertyName = "Channel";
			resources.ApplyResources(this.nChannel, "nChannel");
			this.nChannel.Name = "nChannel";
			this.nChannel.ReadOnly = true;
			// 
			// nPort
			// 
			this.nPort.DataPropertyName = "Port";
			resources.ApplyResources(this.nPort, "nPort");
			this.nPort.Name = "nPort";
			this.nPort.ReadOnly = true;
			// 
			// Scanner
			// 
			this.Scanner.DataPropertyName = "Scanner";
			resources.ApplyResources(this.Scanner, "Scanner");
			this.Scanner.Name = "Scanner";
			// 
			// cRemark1
			// 
			this.cRemark1.DataPropertyName = "Remark1";
			resources.ApplyResources(this.cRemark1, "cRemark1");
			this.cRemark1.Name = "cRemark1";
			this.cRemark1.ReadOnly = true;
			// 
			// cRemark2
			// 
			this.cRemark2.DataPropertyName = "Remark2";
			resources.ApplyResources(this.cRemark2, "cRemark2");
			this.cRemark2.Name = "cRemark2";
			this.cRemark2.ReadOnly = true;
			// 
			// cRemark3
			// 
			this.cRemark3.DataPropertyName = "Remark3";
			resources.ApplyResources(this.cRemark3, "cRemark3");
			this.cRemark3.Name = "cRemark3";
			this.cRemark3.ReadOnly = true;
			// 
			// ID
			// 
			this.ID.DataPropertyName = "ID";
			resources.ApplyResources(this.ID, "ID");
			this.ID.Name = "ID";
			this.ID.ReadOnly = true;
			// 
			// FID
			// 
			this.FID.DataPropertyName = "FID";
			resources.ApplyResources(this.FID, "FID");
			this.FID.Name = "FID";
			this.FID.ReadOnly = true;
			// 
			// frmHZCSQuery
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dgvData);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.statusStrip1);
			this.Name = "frmHZCSQuery";
			this.Load += new System.EventHandler(this.frmQeury_Load);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
			this.contextMenuStrip2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region 构造函数
		/// <summary>
		/// Only builds the controls; the combo contents, grid setup and hidden columns are filled
		/// in by the Load handler.
		/// </summary>
		public frmHZCSQuery()
		{
			InitializeComponent();
		}
		#endregion

		#region 控件事件
		/// <summary>
		/// 窗体加载时事件处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmQeury_Load(object sender, System.EventArgs e)
		{

			// The null check keeps a single ClsFormProcess2 instance if Load is raised again.
			if (pClsFormProcess == null)
			{
				pClsFormProcess = new Boundary.BRATANIA.ClsFormProcess2(this, true);
			}

			Boundary.BRATANIA.ClsFormProcess1.SetupDataGridView(dgvData);
			// The save-to-database button appears only when inserting into the business software
			// database is configured.
			tsBtnSaveDB.Visible = DBAccess.EAI.ClsGlobal.isInsertSoftwareDB;
			// Both combos are DropDownList, so setting index 0 here is what gives the first query
			// a defined statistic type and the "*" saved-state filter.
			cmbStatisticType.SelectedIndex = 0;
			cmbUseFlag.SelectedIndex = 0;
			iniComboxData();
			// Every successful query sets this back to false before binding, so it does not add
			// extra columns to query results.
			dgvData.AutoGenerateColumns = true;

			// Grid columns whose DataPropertyName matches a hidden export field are hidden,
			// compared without regard to case.
			System.Data.DataTable hideFieldDt = objFileFormatControl.getHideFields(Control.STK.ClsFileFormatControl.FILEEXPORT);
			string strItem = string.Empty;
			foreach (DataRow item in hideFieldDt.Rows)
			{
				// Example: a hide field "price" becomes "PRICE" and matches nPrice, whose
				// DataPropertyName "Price" also upper-cases to "PRICE", so that column is hidden.
				strItem = item["cfieldName"].ToString().ToUpper();
				for (int i = 0; i < dgvData.Columns.Count; i++)
				{
					if (dgvData.Columns[i].DataPropertyName.ToUpper().Equals(strItem))
					{
						dgvData.Columns[i].Visible = false;
					}
				}
			}

		}
		/// <summary>
		/// Runs at load and again after the setup dialog closes with OK, so the channel list tracks
		/// the parameter settings.
		/// </summary>
		private void iniComboxData()
		{
			FillComBox(cmbChannel, objControl.getChannel());
		}

		private void FillComBox(System.Windows.Forms.ComboBox comFill, System.Data.DataTable dt)
		{
			// The current selection is kept across a refill when it still exists in the new list;
			// otherwise the selection falls back to "*" at index 0.
			string strtext = comFill.Text.ToString().Trim();
			comFill.Items.Clear();
			// "*" is always the first entry and means all channels.
			comFill.Items.Add("*");
			string str;
			foreach (System.Data.DataRow dr in dt.Rows)
			{
				// Only the first column of each channel row is used, trimmed.
				str = dr[0].ToString().Trim();
				comFill.Items.Add(str);
			}
			if (string.Compare(strtext, "") == 0)
			{
				strtext = "*";
			}
			// Example: if "3" was selected and the new list is *, 1, 2, IndexOf returns -1 and the
			// selection falls back to "*". If "2" is still listed, it is reselected at its new
			// position.
			comFill.SelectedIndex = comFill.Items.IndexOf(strtext);
			if (comFill.SelectedIndex == -1)
			{
				comFill.SelectedIndex = 0;
			}
		}

		private void tsbtnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// The clock is refreshed every 200 ms by timer1.
			toolStripStatusLabel1.Text = System.DateTime.Now.ToLocalTime().ToString();
		}

		private void QueryStat(bool isOK)
		{
			tsbtnExport.Enabled = isOK;
			tsBtnSaveDB.Enabled = isOK;
		}

		/// <summary>
		/// Also called with null arguments after a delete, a save, a setup change or a row delete
		/// to refresh the grid.
		/// </summary>
		private void tsBtnQuery_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The finally block restores the cursor even when getQueryData throws. The
				// exception is not caught here, so it reaches whichever caller triggered the
				// refresh.
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				getQueryData();
				// A null result leaves the grid bound to the previous data.
				if (dtData != null)
				{
					// AutoGenerateColumns is turned off before binding, so only the designer
					// columns appear, matched by DataPropertyName.
					dgvData.AutoGenerateColumns = false;
					dgvData.DataSource = dtData;
					// The first status label shows the number of rows returned.
					toolStripStatusLabel3.Text = dtData.Rows.Count.ToString();
					// The row-delete menu is attached only for summary mode 1 with at least one
					// row, because tsmiDelete_Click deletes by FID.
					if (dtData.Rows.Count > 0 && cmbStatisticType.SelectedIndex == 1)
					{
						dgvData.ContextMenuStrip = contextMenuStrip2;
					}
					else
					{
						dgvData.ContextMenuStrip = null;
					}
				}
				
			}
			finally
			{
                System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void ckbFrom_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the checkbox decides whether the bound is used; the picker's Enabled state just
			// mirrors it.
			dtpFrom.Enabled = ckbFrom.Checked;
		}

		private void ckbTo_CheckedChanged(object sender, System.EventArgs e)
		{
			dtpTo.Enabled = ckbTo.Checked;
		}

		private void dgvData_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}
		#region 删除数据操作
		/// <summary>
		/// Asks for confirmation, then deletes by the on-screen filter and, when that succeeds,
		/// re-queries so the grid reflects the removal.
		/// </summary>
		private void tsbtnDelete_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.DialogResult rsRE = Boundary.BRATANIA.ClsFormInfo.ShowConfirm(this, BRATENO.Properties.Resources.rsDeleteQueryData);
			if (rsRE != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}

			// Same "*" defaults and global short date format as getQueryData, so an unchecked
			// bound deletes with no limit on that side.
			String tsDateStart = "*";
			String tsDateEnd = "*";

			if (ckbFrom.Checked)
			{
				DateTime dt = dtpFrom.Value;
				tsDateStart = dt.ToString(DBAccess.EAI.ClsGlobal.dtShortFormat);
			}

			if (ckbTo.Checked)
			{
				tsDateEnd = dtpTo.Value.ToString(DBAccess.EAI.ClsGlobal.dtShortFormat);
			}
			String tsSaveFlag = "*";
			// Index 0 of the saved-state combo means any state; 1 and 2 map to "Y" and "N".
			switch (cmbUseFlag.SelectedIndex)
			{
				case 1: tsSaveFlag = "Y"; break;
				case 2: tsSaveFlag = "N"; break;
			}
			try
			{
				// The delete uses the current filter fields, not the grid selection, so every
				// record matching the filter is removed, including rows never displayed.
				objControl.DeleteQueryData(tsDateStart, tsDateEnd, txtBarcode.Text.Trim(), txtbBatch.Text.Trim(), "*", "*", "*", "*", 0, cmbChannel.Text, "*", -1, ckbAccurate.Checked, tsSaveFlag);

			}
			catch (Exception ex)
			{
				// The exception is shown and the grid keeps its previous contents.
				Boundary.BRATANIA.ClsFormInfo.ShowDeleteFail(this, ex);
				return;
			}
			// A failed delete returns before the grid refresh, so the grid keeps showing the old
			// rows.
			tsBtnQuery_Click(null, null);
			Boundary.BRATANIA.ClsFormInfo.ShowDeleteSuccess(this);
		}
		#endregion
		#region 设置窗体模板文件操作
		/// <summary>
		/// Opens the parameter-file form modally with type 1. Nothing on this form is reloaded
		/// afterwards.
		/// </summary>
		private void tsBtnSetupFile_Click(object sender, EventArgs e)
		{
			Boundary.BRATANIA.FrmParameterFile2 objForm = new Boundary.BRATANIA.FrmParameterFile2();
			objForm.setType(1);
			objForm.ShowDialog();

		}
		/// <summary>
		/// Creates the shared ClsGlobal connection at most once; later calls reuse the existing
		/// objDataConnect.
		/// </summary>
		private void openconnect()
		{
			if (DBAccess.EAI.ClsGlobal.isInsertSoftwareDB)
			{
				// When the configured software name starts with "WEB", no database connection is
				// opened. Substring(0, 3) throws if the name is shorter than three characters.
				if (DBAccess.EAI.ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB"))
				{
					return;
				}
				if (DBAccess.EAI.ClsGlobal.objDataConnect == null)
				{
					DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect("connectionstring");
				}
			}
		}
		#endregion
		#endregion

		#region 子程序
		#region 查询方法

		/// <summary>
		/// Builds the filter from the current controls and overwrites dtData with the result.
		/// Callers read dtData afterwards rather than a return value.
		/// </summary>
		private void getQueryData()
		{
			// In local-query mode no business-database connection is opened before reading.
			if (!DBAccess.EAI.ClsGlobal.isLocalQuery)
			{
				openconnect();
			}
			// updateNullScanData runs before every query, export and save, not only when the Query
			// button is pressed.
			objControl.updateNullScanData(DBAccess.EAI.ClsGlobal.isLocalQuery);
			String dateStart = "*";
			String dateEnd = "*";
			// The picker's time of day is kept or dropped by dtShortFormat, not here; the same
			// formatting is repeated in the delete and save paths.
			if (ckbFrom.Checked)
			{
				DateTime dt = dtpFrom.Value;
				dateStart = dt.ToString(DBAccess.EAI.ClsGlobal.dtShortFormat);
			}

			if (ckbTo.Checked)
			{
				dateEnd = dtpTo.Value.ToString(DBAccess.EAI.ClsGlobal.dtShortFormat);
			}
			String tsSaveFlag = "*";
			switch (cmbUseFlag.SelectedIndex)
			{
				case 1: tsSaveFlag = "Y"; break;
				case 2: tsSaveFlag = "N"; break;
			}
			// "*" stands for "no filter" in every text argument. Channel is passed as the combo
			// text, which is "*" when the first entry is selected.
			dtData = objControl.GetQueryData(dateStart, dateEnd, txtBarcode.Text.Trim(), txtbBatch.Text.Trim(), "*", cmbStatisticType.SelectedIndex, "*", "*", "*", 0, cmbChannel.Text, "*", -1, ckbAccurate.Checked, 1, tsSaveFlag);
		}
		#endregion
		#region 导出文件
		private void tsbtnExport_Click(object sender, EventArgs e)
		{
			// Stays true unless defaultCustomer equals the customer constant compared below and
			// the user confirms the partial-stocktake prompt.
			bool isAllStock = true;
			if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals(DBAccess.EAI.ClsGlobal.defaultCustomerTORRINIX))
			{
				System.Windows.Forms.DialogResult rsRE = Boundary.BRATANIA.ClsFormInfo.ShowConfirm(this, "是部分盘点吗?");
				if (rsRE == System.Windows.Forms.DialogResult.OK)
				{
					isAllStock = false;
				}
			}
			// A full stocktake re-runs the query with the on-screen filters; a partial one
			// replaces dtData with getqryTakeStock, so the grid's DataSource and dtData can differ
			// afterwards.
			if (isAllStock)
				getQueryData();
			else
				dtData = objControl.getqryTakeStock();
			// When the parameter file allows empty output, an empty table still goes on to export.
			if (!Control.STK.ClsParameterFileFormatControl.sisAllowEmpty && dtData.Rows.Count == 0)
			{
				Boundary.BRATANIA.ClsFormInfo.ShowWarning(this, BRATENO.Properties.CommResource.rsNoData);
				return;
			}
			// Format settings are read under the export key with "OUT" appended, while the export
			// calls receive the plain key.
			String fileKey = Control.STK.ClsFileFormatControl.FILEEXPORT;
			String fileExport = fileKey + "OUT";
			String fileType = objFileFormatControl.getFileFormatValue(fileExport, Control.STK.ClsFileFormatControl.FILETYPE);
			string fileSeparator = objFileFormatControl.getFileFormatValue(fileExport, Control.STK.ClsFileFormatControl.SEPARATER);
			char separator = objFileFormatControl.getSeparator(fileSeparator);
			// Only an exact "Y" turns on the header row; any other value or an empty setting
			// writes no title.
			bool hasTitle = objFileFormatControl.getFileFormatValue(fileExport, Control.STK.ClsFileFormatControl.HASTITLE).Equals("Y");
			string strPath = string.Empty;
			// Cleared so the dialog does not offer the last exported path.
			sfdExport.FileName = "";
			// FilterIndex is 1-based, so these branches preselect the first filter for TXT, the
			// second for CSV, the third for Excel and the fourth for XML, in the resource-defined
			// filter list.
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPEEXCEL))
			{
				sfdExport.FilterIndex = 3;
			}
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPECSV))
			{
				sfdExport.FilterIndex = 2;
			}
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPETXT))
			{
				sfdExport.FilterIndex = 1;
			}
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPEXML))
			{
				sfdExport.FilterIndex = 4;
			}
			// Clipboard export returns before the save dialog is shown and without the success
			// message.
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPECLIPBOARD))
			{
				if (!objFileOPControl.ExportClipBoard(separator, dtData, fileKey))
					Boundary.BRATANIA.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail);
				return;
			}
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPECURSOR))
			{
				// The cursor export runs after a fixed ten-second pause on the UI thread, so the
				// window does not respond during that time.
				System.Threading.Thread.Sleep(10000);
				if (!objFileOPControl.ExportCursor(separator, dtData, fileKey))
					Boundary.BRATANIA.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail);
				return;
			}
			// Cancelling the dialog returns with no message and writes nothing.
			if (System.Windows.Forms.DialogResult.OK != sfdExport.ShowDialog())
			{
				return;
			}
			strPath = sfdExport.FileName;
			// Exactly one of these branches runs for a known file type. An unknown type writes
			// nothing but still reports success.
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPEEXCEL))
			{
				sfdExport.FilterIndex = 3;
				if (!objFileOPControl.ExportExcel(strPath, hasTitle, dtData, fileKey))
				{
					Boundary.BRATANIA.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail);
					return;
				}
			}
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPECSV))
			{
				sfdExport.FilterIndex = 2;
				// CSV and TXT output are both written as GB2312 text with the configured
				// separator.
				if (!objFileOPControl.ExportText(strPath, hasTitle, separator, dtData, fileKey, Boundary.BRATANIA.EncodingType.GB2312))
				{
					Boundary.BRATANIA.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail);
					return;
				}
			}
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPETXT))
			{
				sfdExport.FilterIndex = 1;
				if (!objFileOPControl.ExportText(strPath, hasTitle, separator, dtData, fileKey, Boundary.BRATANIA.EncodingType.GB2312))
				{
					Boundary.BRATANIA.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail);
					return;
				}
			}
			if (fileType.Equals(Control.STK.ClsFileFormatControl.FILETYPEXML))
			{
				sfdExport.FilterIndex = 4;
				if (!objFileOPControl.ExportXML(strPath, dtData, fileKey))
				{
					Boundary.BRATANIA.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail);
					return;
				}
			}
			// Reached only when the selected writer returned true, or when no branch matched.
			Boundary.BRATANIA.ClsFormInfo.ShowInformation(this, BRATENO.Properties.CommResource.rsExportSuccess);

		}
		#endregion
		#region 系统设置操作
		/// <summary>
		/// 系统设置
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tsBtnSetup_Click(object sender, System.EventArgs e)
		{
			// The "default" check runs first, so "default" never reaches the Substring call; names
			// shorter than three characters still throw.
			if (DBAccess.EAI.ClsGlobal.defaultUsedSoftware != "default" &&
				DBAccess.EAI.ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB") == false)
			{
				// Created once and reused by later setup, save and query calls.
				if (DBAccess.EAI.ClsGlobal.objDataConnect == null)
				{
					DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect("connectionstring");
				}
			}
			// CreateParameterDB returns the settings form, which is shown modally before its
			// result is checked.
			System.Windows.Forms.Form objForm = DBAccess.EAI.DataAccess.CreateParameterDB();
			objForm.ShowDialog();
			// Only an OK result reloads the channel list and re-runs the query, so any new channel
			// settings show up.
			if (objForm.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				this.iniComboxData();
				tsBtnQuery_Click(null, null);
			}

		}
		#endregion
		#region 保存单据到DB
		/// <summary>
		/// Confirms when isInsertSoftwareDB is set, re-queries, and saves each row through one of
		/// two paths. In mode 1 it marks each saved row by FID. It deletes the matching local data
		/// only if every row saved, then refreshes and reports the failure count.
		/// </summary>
		private void tsBtnSaveDB_Click(object sender, System.EventArgs e)
		{
			if (DBAccess.EAI.ClsGlobal.isInsertSoftwareDB)
			{
				System.Windows.Forms.DialogResult rsResult = Boundary.BRATANIA.ClsFormInfo.ShowConfirm(this, BRATENO.Properties.Resources.rsisSaveSoftwareDB);
				if (rsResult != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}
			}
			// The rows saved are re-read from the current filter fields rather than taken from the
			// grid, so a filter edited after the last query changes what is saved.
			getQueryData();
			// Unlike openconnect, this branch does not check isInsertSoftwareDB, so the connection
			// is created whenever the configured software name does not start with "WEB".
			// Substring(0, 3) throws if that name is shorter than three characters.
			if (!DBAccess.EAI.ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB"))
			{
				if (DBAccess.EAI.ClsGlobal.objDataConnect == null)
				{
					DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect("connectionstring");
				}
			}
			// SumNum counts failed rows and stays 0 on full success, so the red label shows 0
			// after a clean save.
			string strID = string.Empty;
			int SumNum = 0;
			DBAccess.EAI.ISTKSaveDBInterface objSAPQuery =
				DBAccess.EAI.DataAccess.CreateSTKSaveDBInterface();
			try
			{
				bool rsT = true;
				bool rsResult = false;
				// Every row is attempted even after a failure; SumNum counts the failed rows and
				// rsT records whether any row failed.
				foreach (System.Data.DataRow dr in dtData.Rows)
				{
					rsResult = false;
					// The system-number comparison alone picks between the SaveDB interface and
					// insertDB2 for every row.
					if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals(DBAccess.EAI.ClsGlobal.defaultSystemNo747))
					{
						rsResult = objSAPQuery.SaveDB(dr);
					}
					else
					{
						// insertDB2 reports success with a return value of zero; any other value
						// counts the row as failed.
						rsResult = (0 == objControl.insertDB2(dr));
					}

					if (!rsResult)
					{
						rsT = false;
						SumNum++;

					}
					else
					{
						// The FID column is read only in mode 1 of cmbStatisticType, the same mode
						// in which the row context menu is attached, so this assumes the mode-1
						// result carries FID.
						if (cmbStatisticType.SelectedIndex == 1)
						{
							strID = dr["FID"].ToString();
							objControl.UpdateUseFlagbyID(strID);
						}
					}
				}
				
				// The local records matching the filter are deleted only when every row saved. A
				// single failure leaves all of them in place, including the rows that did save.
				if (rsT)
				{
					String dateStart = "*";
					String dateEnd = "*";
					if (ckbFrom.Checked)
					{
						DateTime dt = dtpFrom.Value;
						dateStart = dt.ToString(DBAccess.EAI.ClsGlobal.dtShortFormat);
					}

					if (ckbTo.Checked)
					{
						dateEnd = dtpTo.Value.ToString(DBAccess.EAI.ClsGlobal.dtShortFormat);
					}
					String tsSaveFlag = "*";
					switch (cmbUseFlag.SelectedIndex)
					{
						case 1: tsSaveFlag = "Y"; break;
						case 2: tsSaveFlag = "N"; break;
					}
					// The arguments repeat the filter built in getQueryData, minus the statistic
					// type and the trailing 1, so the deletion covers the same rows that were just
					// saved. Changing one call's arguments without the other would delete a
					// different set.
					objControl.DeleteQueryData(dateStart, dateEnd, txtBarcode.Text.Trim(), txtbBatch.Text.Trim(), "*", "*", "*", "*", 0, cmbChannel.Text, "*", -1, ckbAccurate.Checked, tsSaveFlag);
				}
				else
				{
					// Example: 10 rows with 2 failures shows 2 in the red label and skips both the
					// local delete and the refresh, so the grid keeps the table it was bound to
					// before the save.
					toolStripStatusLabel4.Text = SumNum.ToString();
					Boundary.BRATANIA.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsSaveDBFail);
					return;
				}

			}
			catch (Exception ex)
			{
				// SumNum holds only the failures counted before the exception. Rows saved earlier
				// stay saved and are not deleted locally.
				toolStripStatusLabel4.Text = SumNum.ToString();
				Boundary.BRATANIA.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsSaveDBFail, ex);
				return;
			}
			// The refresh runs only after the local delete, so the grid then shows what remains
			// under the filter.
			tsBtnQuery_Click(null, null);
			toolStripStatusLabel4.Text = SumNum.ToString();
			Boundary.BRATANIA.ClsFormInfo.ShowInformation(this, BRATENO.Properties.CommResource.rsSaveDBSuccess);
		}
		#endregion

		private void groupBox1_Enter(object sender, EventArgs e)
		{

		}

		private void cmbBillno_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void tsmiDelete_Click(object sender, EventArgs e)
		{
			// SelectedRows lists only fully selected rows. If the user has selected cells but no
			// whole row, it is empty and nothing happens, with no prompt.
			DataGridViewSelectedRowCollection dc = dgvData.SelectedRows;
			if (dc != null && dc.Count > 0)
			{
				System.Windows.Forms.DialogResult rsRE = Boundary.BRATANIA.ClsFormInfo.ShowConfirm(this, BRATENO.Properties.CommResource.rsDeleteSelect);
				if (rsRE != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}
				string strID = string.Empty;
				
				for (int i = 0; i < dc.Count; i++)
				{
					// FID is read from each selected row. The cell value is converted with
					// ToString, so a null value throws here after earlier rows were already
					// deleted.
					strID = dc[i].Cells["FID"].Value.ToString();
					// Each selected row is deleted by its own call, in selection order. The grid
					// is refreshed once after the loop.
					objControl.DeleteDatabyID(strID);
				}
				tsBtnQuery_Click(null, null);
				Boundary.BRATANIA.ClsFormInfo.ShowInformation(this, BRATENO.Properties.CommResource.rsDeleteSuccess);
				
			}
		}

		
		#endregion
	}
}
