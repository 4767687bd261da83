/*
 * Filters scanned barcode records through combo boxes, date pickers and check boxes, then shows
 * them in a grid and lets the user export them, save them to a business database or delete them.
 * Each action builds the same argument list from the controls and passes it to a static
 * ClsEVRARAScanDataControl query or delete call: dates become yyyy-MM-dd or "*", the use flag
 * becomes Y, N or "*", and quality becomes a number or -1. dtData holds the last table read and is
 * shared by query, export and save. Load fills the combos first, and save, delete and setup end by
 * calling the query handler to refresh the grid.
 */
namespace Boundary.BRATANIA
{
    using Control.STK;
    using DBAccess.EAI;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using BRATENO.Properties;

    /// <summary>
    /// Query screen over scanned barcode records. Every action re-reads the filter controls, so the
    /// grid and the rows an action touches can differ if filters are changed without pressing
    /// Query.
    /// </summary>
    public class frmABEXQuery : Form
    {
        /// <summary>
        /// Instance data access used for the combo lists, row inserts, use-flag updates, deletes by
        /// ID and the take-stock read. The filtered query and the bulk filtered delete go through
        /// static ClsEVRARAScanDataControl calls instead.
        /// </summary>
        private ClsScanDataControl objControl = new ClsScanDataControl();
        /// <summary>
        /// Created in Load only if still null, with this form and true as arguments; no other
        /// method in this class reads it.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;
        private ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();
        /// <summary>
        /// Replaceable through setFileOPControl. Only ExportFZ uses it; Export builds its own
        /// control.
        /// </summary>
        private ClsFileOPControl objFileOPControl = new ClsFileOPControl();
        /// <summary>
        /// Result of the last query or export read. The grid stays bound to the table it was given
        /// in tsBtnQuery_Click, even after this field is replaced.
        /// </summary>
        private DataTable dtData;
        /// <summary>
        /// Holds the timer and both context menus, which are created with it as their container, so
        /// Dispose releases them together.
        /// </summary>
        private IContainer components;
        private StatusStrip statusStrip1;
        private ToolStrip toolStrip1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private Timer timer1;
        private ToolStripMenuItem clearAllToolStripMenuItem;
        private ToolStripLabel toolStripLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripButton tsbtnExit;
        private ToolStripButton tsbtnDelete;
        private ToolStripMenuItem disableToolStripMenuItem;
        private ToolStripMenuItem enableToolStripMenuItem2;
        private ToolStripButton tsbtnExport;
        private ToolStripButton tsBtnQuery;
        private ToolStripLabel toolStripLabel1;
        private GroupBox groupBox1;
        private CheckBox ckbTo;
        private CheckBox ckbFrom;
        private DateTimePicker dtpTo;
        private DateTimePicker dtpFrom;
        private Label lblActualDate;
        private ComboBox cmbType;
        private TextBox txtBarcode;
        private ComboBox cmbStatisticType;
        private ComboBox cmbComport;
        private ComboBox cmbChannel;
        private ComboBox cmbOperator;
        private ComboBox cmbStorage;
        private Label label1;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label6;
        private Label label5;
        private ToolStripButton tsBtnSetup;
        private ToolStripButton tsBtnSetupFile;
        private ToolStripButton tsBtnSaveDB;
        private SaveFileDialog sfdExport;
        private CheckBox ckbAccurate;
        /// <summary>
        /// Bound to dtData with the designer columns only. After each query its ContextMenuStrip
        /// switches between contextMenuStrip2 and none.
        /// </summary>
        private DataGridView dgvData;
        private Label label10;
        private ComboBox cmbUseFlag;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem tsmiDelete;
        private ToolStripMenuItem tsmiCancel;
        private ToolStripSplitButton tssbExport;
        private ToolStripMenuItem tsbtnExport2;
        private ToolStripButton tsbtnDelDB;
        private Label label7;
        private Label label8;
        private ComboBox cmbQuality;
        private ComboBox cmbName;
        private Label label9;
        private DataGridViewTextBoxColumn nType;
        private DataGridViewTextBoxColumn nSubType;
        private DataGridViewTextBoxColumn cBarcode;
        private DataGridViewTextBoxColumn SelfID;
        private DataGridViewTextBoxColumn nAmount;
        private DataGridViewTextBoxColumn nPrice;
        private DataGridViewTextBoxColumn goodsname;
        private DataGridViewTextBoxColumn spec;
        private DataGridViewTextBoxColumn SumAmount;
        private DataGridViewTextBoxColumn units;
        private DataGridViewTextBoxColumn ProductDate;
        private DataGridViewTextBoxColumn ExpireDate;
        private DataGridViewTextBoxColumn MachineNo;
        private DataGridViewTextBoxColumn OPTime;
        private DataGridViewTextBoxColumn dtReceive;
        private DataGridViewTextBoxColumn cBill;
        private DataGridViewTextBoxColumn cComrade;
        private DataGridViewTextBoxColumn ComradeName;
        private DataGridViewTextBoxColumn cStock;
        private DataGridViewTextBoxColumn StockName;
        private DataGridViewTextBoxColumn cOperator;
        private DataGridViewTextBoxColumn OperatorName;
        private DataGridViewTextBoxColumn nChannel;
        private DataGridViewTextBoxColumn nPort;
        private DataGridViewTextBoxColumn Scanner;
        private DataGridViewTextBoxColumn ID;
        private DataGridViewTextBoxColumn FID;

        /// <summary>
        /// Builds the controls only. Combo lists and default selections are set later, in Load.
        /// </summary>
        public frmABEXQuery()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The object passed in is used from the next ExportFZ call on. Export ignores it.
        /// </summary>
        public void setFileOPControl(ClsFileOPControl objControl)
        {
            this.objFileOPControl = objControl;
        }

        private void frmQeury_Load(object sender, EventArgs e)
        {
            if (this.pClsFormProcess == null)
            {
                this.pClsFormProcess = new ClsFormProcess2(this, true);
            }
            // Hands the grid to a shared setup routine before any data is bound to it.
            ClsFormProcess1.SetupDataGridView(this.dgvData);
            // The database buttons appear only when both flags are set. Delete-from-DB follows
            // Save's visibility, so one is never shown without the other.
            this.tsBtnSaveDB.Visible = ClsGlobal.isInsertSoftwareDB && ClsGlobal.isInsertDB;
            this.tsbtnDelDB.Visible = this.tsBtnSaveDB.Visible;
            // These indices assume each designer list has at least one entry; cmbUseFlag has
            // three. cmbType and cmbStatisticType are set again further down.
            this.cmbStatisticType.SelectedIndex = 0;
            this.cmbType.SelectedIndex = 0;
            this.cmbUseFlag.SelectedIndex = 0;
            // Runs before cmbQuality and cmbName are set to index 0 below, so both start on the
            // "*" entry that FillComBox puts first.
            this.iniComboxData();
            // Switched off again in the query handler before every bind, so this value matters
            // only if the grid were bound before a query.
            this.dgvData.AutoGenerateColumns = true;
            // Hiding this button leaves tsBtnSetup_Click unreachable from the toolbar unless the
            // button is shown again.
            this.tsBtnSetup.Visible = false;
            // Items are rebuilt after the designer list and the index set above, so the index must
            // be reset again at 139. Queries pass SelectedIndex rather than the text, so the order
            // must stay "*" first, then the types by index.
            this.cmbType.Items.Clear();
            this.cmbType.Items.Add("*");
            // Runs once, so the list holds "*" plus the name for type 0 only.
            for (int i = 0; i < 1; i++)
            {
                this.cmbType.Items.Add(ClsEVRARAScanDataControl.getJBLLTypeName(i));
            }
            this.cmbType.SelectedIndex = 0;
            // Overrides the 0 set at 127. Index 1 is also the mode in which the row-delete menu is
            // offered and use flags are set on save.
            this.cmbStatisticType.SelectedIndex = 1;
            // Index 0 is the "*" item that FillComBox adds ahead of the data rows.
            this.cmbQuality.SelectedIndex = 0;
            this.cmbName.SelectedIndex = 0;
            // cmbStorage is a Simple combo, so its text can be set freely. "*" is the value the
            // filters pass when nothing is chosen.
            this.cmbStorage.Text = "*";
        }

        private void iniComboxData()
        {
            this.FillComBox(this.cmbComport, this.objControl.getComPort());
            this.FillComBox(this.cmbChannel, this.objControl.getChannel());
            this.FillComBox(this.cmbOperator, this.objControl.getOperator());
            this.FillComBox(this.cmbQuality, ClsEVRARAScanDataControl.getQuality());
            this.FillComBox(this.cmbName, ClsEVRARAScanDataControl.getName());
        }

        /// <summary>
        /// Rebuilds the list from column 0 of dt and keeps the current choice if it still exists.
        /// An empty current text, or one no longer in the list, falls back to "*" at index 0. dt
        /// must not be null.
        /// </summary>
        private void FillComBox(ComboBox comFill, DataTable dt)
        {
            // Captured before Clear so the earlier choice can be looked up again in the rebuilt
            // list.
            string str = comFill.Text.ToString().Trim();
            comFill.Items.Clear();
            comFill.Items.Add("*");
            foreach (DataRow row in dt.Rows)
            {
                // A DBNull cell becomes an empty item, and duplicates are added again; IndexOf
                // below returns the first match. Example: text "COM2" with rows "COM1" and "COM2"
                // gives items "*", "COM1", "COM2" and selects index 2.
                string text = row[0].ToString().Trim();
                comFill.Items.Add(text);
            }
            if (string.Compare(str, "") == 0)
            {
                str = "*";
            }
            // Items are strings, so IndexOf uses string equality: the match is exact and
            // case-sensitive, and "com2" would not find "COM2".
            comFill.SelectedIndex = comFill.Items.IndexOf(str);
            if (comFill.SelectedIndex == -1)
            {
                comFill.SelectedIndex = 0;
            }
        }

        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Fires every 200 ms to keep the clock label current.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.toolStripStatusLabel1.Text = DateTime.Now.ToLocalTime().ToString();
        }

        private void QueryStat(bool isOK)
        {
            this.tsbtnExport.Enabled = isOK;
            this.tsBtnSaveDB.Enabled = isOK;
        }

        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Fills dtData from the filters. No catch exists here, so an exception skips the
                // binding and propagates once the finally block has reset the cursor.
                this.getQueryData();
                // A null result keeps the previous binding, row count and context menu.
                if (this.dtData != null)
                {
                    // Turned off before binding so only the designer columns appear. Those are
                    // matched to table columns by DataPropertyName.
                    this.dgvData.AutoGenerateColumns = false;
                    this.dgvData.DataSource = this.dtData;
                    // The row count goes to the spring label, which openconnect also uses for its
                    // connection messages.
                    this.toolStripStatusLabel3.Text = this.dtData.Rows.Count.ToString();
                    // The row-delete menu needs an FID per row, so it is attached only in
                    // statistic mode 1 with at least one row. Otherwise it is detached.
                    if (this.dtData.Rows.Count > 0 && this.cmbStatisticType.SelectedIndex == 1)
                    {
                        this.dgvData.ContextMenuStrip = this.contextMenuStrip2;
                    }
                    else
                    {
                        this.dgvData.ContextMenuStrip = null;
                    }
                }
            }
            finally
            {
                // Runs in finally so the cursor is restored even when the query throws.
                Cursor.Current = Cursors.Default;
            }
        }

        private void ckbFrom_CheckedChanged(object sender, EventArgs e)
        {
            // When the box is unchecked the picker is disabled, and every filter builder then
            // sends "*" for that end of the range.
            this.dtpFrom.Enabled = this.ckbFrom.Checked;
        }

        private void ckbTo_CheckedChanged(object sender, EventArgs e)
        {
            this.dtpTo.Enabled = this.ckbTo.Checked;
        }

        private void dgvData_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Deletes by the same filter values that getQueryData builds. Keep the two argument lists
        /// in step, or the delete will not match the rows listed.
        /// </summary>
        private void tsbtnDelete_Click(object sender, EventArgs e)
        {
            if (ClsFormInfo.ShowConfirm(this, Resources.rsDeleteQueryData) == DialogResult.OK)
            {
                string sDate = "*";
                string fDate = "*";
                if (this.ckbFrom.Checked)
                {
                    // Only the date part is sent, in year-month-day form, so the time of day held
                    // by the picker is dropped.
                    sDate = this.dtpFrom.Value.ToString("yyyy-MM-dd");
                }
                if (this.ckbTo.Checked)
                {
                    fDate = this.dtpTo.Value.ToString("yyyy-MM-dd");
                }
                string useflag = "*";
                // Index 0 and an unselected index (-1) both leave "*".
                switch (this.cmbUseFlag.SelectedIndex)
                {
                    case 1:
                        useflag = "Y";
                        break;

                    case 2:
                        useflag = "N";
                        break;
                }
                double quanlity = -1;
                try
                {
                    // A non-numeric quality such as "*" fails to parse. It becomes -1 and the
                    // combo is reset to "*"; a value such as "3.5" is passed as 3.5.
                    quanlity = double.Parse(this.cmbQuality.Text.Trim());
                }
                catch
                {
                    quanlity = -1;
                    this.cmbQuality.SelectedIndex = 0;
                }
                // Only a zero-length text is replaced, so a storage text made of spaces is passed
                // as typed.
                if (this.cmbStorage.Text.Length == 0)
                {
                    this.cmbStorage.Text = "*";
                }
                try
                {
                    // Position by position this must match getQueryData's call, including the
                    // fixed empty strings, 0, false and 1.
                    ClsEVRARAScanDataControl.DeleteQueryData(sDate, fDate, this.txtBarcode.Text.Trim(), this.cmbOperator.Text, this.cmbStatisticType.SelectedIndex, this.cmbStorage.Text, string.Empty, string.Empty, this.cmbType.SelectedIndex, this.cmbChannel.Text, this.cmbComport.Text, 0, this.ckbAccurate.Checked, false, 1, useflag, quanlity, this.cmbName.Text.Trim());
                }
                catch (Exception ex)
                {
                    ClsFormInfo.ShowDeleteFail(this, ex);
                    // Returns before the refresh, so a failed delete leaves the grid and combos as
                    // they were.
                    return;
                }
                // Combos are reloaded because the delete can remove the last record for an
                // operator, channel or port.
                this.iniComboxData();
                // The handler reads neither sender nor args, so passing null for both is enough to
                // trigger a refresh.
                this.tsBtnQuery_Click(null, null);
                ClsFormInfo.ShowDeleteSuccess(this);
            }
        }

        private void tsBtnSetupFile_Click(object sender, EventArgs e)
        {
            // Opens the file parameter dialog in mode 1. Its result is ignored, and nothing on
            // this screen is reloaded afterwards.
            FrmParameterFile2 form = new FrmParameterFile2();
            form.setType(1);
            form.ShowDialog();
        }

        /// <summary>
        /// Reads every filter control and stores the result in dtData. The grid is not touched, so
        /// each caller either binds dtData or uses it directly.
        /// </summary>
        private void getQueryData()
        {
            // Stock and user names in the scan data are refreshed from the business database only
            // when this flag is set, and only for the listed system numbers. A remote connection
            // is opened first unless the query is local.
            if (ClsGlobal.isUpdateDataFromDB)
            {
                if (!ClsGlobal.isLocalQuery)
                {
                    this.openconnect();
                }
                if (ClsGlobal.defaultSystemNo.Equals("X7") || ClsGlobal.defaultSystemNo.Equals("X6") || ClsGlobal.defaultSystemNo.Equals("787"))
                {
                    // Both refresh calls run before the filter values are read, so the query that
                    // follows sees the updated names.
                    this.objControl.updateScanData(ClsGlobal.isLocalQuery, "STOCK", "cstorageID", "cstoragename", "cStock", "cStockName");
                    this.objControl.updateScanData(ClsGlobal.isLocalQuery, "USERS", "cuserID", "cusername", "cOperator", "cOperatorName");
                }
            }
            string sDate = "*";
            string fDate = "*";
            if (this.ckbFrom.Checked)
            {
                sDate = this.dtpFrom.Value.ToString("yyyy-MM-dd");
            }
            if (this.ckbTo.Checked)
            {
                fDate = this.dtpTo.Value.ToString("yyyy-MM-dd");
            }
            string useflag = "*";
            // Index 1 filters on "Y", index 2 on "N", and any other index passes "*".
            switch (this.cmbUseFlag.SelectedIndex)
            {
                case 1:
                    useflag = "Y";
                    break;

                case 2:
                    useflag = "N";
                    break;
            }
            double quanlity = -1;
            try
            {
                // double.Parse uses the current culture, so the decimal separator it accepts
                // follows the machine's settings.
                quanlity = double.Parse(this.cmbQuality.Text.Trim());
            }
            catch
            {
                quanlity = -1;
                this.cmbQuality.SelectedIndex = 0;
            }

            if (this.cmbStorage.Text.Length == 0)
            {
                this.cmbStorage.Text = "*";
            }
            // Statistic type and goods type are sent as SelectedIndex values. Operator, storage,
            // channel and port are sent as display text, "*" included.
            this.dtData = ClsEVRARAScanDataControl.GetQueryData(sDate, fDate, this.txtBarcode.Text.Trim(), this.cmbOperator.Text, this.cmbStatisticType.SelectedIndex, this.cmbStorage.Text, string.Empty, string.Empty, this.cmbType.SelectedIndex, this.cmbChannel.Text, this.cmbComport.Text, 0, this.ckbAccurate.Checked, false, 1, useflag, quanlity, this.cmbName.Text.Trim());
        }

        /// <summary>
        /// filetype is not read here. dtData is replaced before the dialog opens, so cancelling
        /// still leaves the new data in the field.
        /// </summary>
        private void Export(bool normalquery, string filetype)
        {
            // With false, take-stock data is read instead of the filtered query; every caller in
            // this class passes true.
            if (normalquery)
            {
                this.getQueryData();
            }
            else
            {
                this.dtData = this.objControl.getqryTakeStock();
            }
            string fileName = string.Empty;
            // Clears the designer default name so the dialog opens with an empty file name.
            this.sfdExport.FileName = "";
            // FilterIndex is 1-based, so 3 picks the third filter defined in the dialog's
            // resources.
            this.sfdExport.FilterIndex = 3;
            if (DialogResult.OK != this.sfdExport.ShowDialog())
            {
                return ;
            }
            fileName = this.sfdExport.FileName;
            // A new ClsEVRARAFileOPControl is built for each export, unlike ExportFZ, which uses
            // the stored field.
            ClsEVRARAFileOPControl control = new ClsEVRARAFileOPControl();
            // The true flag and the whole dtData table go to the writer, and its bool result alone
            // decides which message is shown.
            if (!control.ExportEXExcel(fileName, true, this.dtData))
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail);
            }
            else
            {
                ClsFormInfo.ShowInformation(this, CommResource.rsExportSuccess);
            }

        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
            bool normalquery = true;          
            // Both export entries run the same Export path. The second argument differs between
            // them, but Export never reads it.
            this.Export(normalquery, "EXPORT");
        }

        private void tsBtnSetup_Click(object sender, EventArgs e)
        {
            this.openconnect();
            Form form = new FrmParameterDB();
            form.ShowDialog();
            // Only an OK close reloads the combos and re-runs the query. Any other result leaves
            // the screen unchanged.
            if (form.DialogResult == DialogResult.OK)
            {
                this.iniComboxData();
                this.tsBtnQuery_Click(null, null);
            }
        }

        /// <summary>
        /// Ensures ClsGlobal.objDataConnect exists and is opened before database work. Callers run
        /// it before a query refresh, a save or a bulk delete.
        /// </summary>
        private void openconnect()
        {
            // The connection is used only when writing to the business database and the software
            // name does not start with "WEB". defaultUsedSoftware must have at least three
            // characters, or Substring throws.
            if (ClsGlobal.isInsertSoftwareDB && (ClsGlobal.defaultUsedSoftware.Substring(0, 3) != "WEB"))
            {
                // The connection object is created once and cached globally. It is reopened on
                // every call.
                if (ClsGlobal.objDataConnect == null)
                {
                    this.toolStripStatusLabel3.Text = Resources.rsConnectDB;
                    ClsGlobal.objDataConnect = new ClsDataConnect();
                    if (ClsGlobal.objDataConnect == null)
                    {
                        return;
                    }
                    this.toolStripStatusLabel3.Text = Resources.rsConnectDBSuccess;
                }
                // OpenConnection is called on every pass, including when an earlier call has
                // already opened this cached object.
                ClsGlobal.objDataConnect.OpenConnection();
            }
        }

        private void tsBtnSaveDB_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when isInsertSoftwareDB is set; otherwise saving starts
            // at once.
            if (ClsGlobal.isInsertSoftwareDB && (ClsFormInfo.ShowConfirm(this, Resources.rsisSaveSoftwareDB) != DialogResult.OK))
            {
                return;
            }
            else
            {
                // Re-queries so the rows saved follow the current filters rather than the rows
                // shown in the grid.
                this.getQueryData();
                // This call sits outside the try below, so a connection failure here is not shown
                // as a save failure and no row is inserted.
                this.openconnect();
            }
            string id = string.Empty;
            // Counts rows whose insert returned a non-zero value.
            int i = 0;
            try
            {
                bool isOK = true;

                // Iterates the table just re-read. If that query returned null, the exception is
                // caught below and reported as a save failure with a count of 0.
                foreach (DataRow dr in this.dtData.Rows)
                {
                    // A return of 0 counts as success. In statistic mode 1, each saved row is
                    // marked used by its FID at once, so rows saved before a failure stay saved
                    // and marked.
                    if (this.objControl.insertDB2(dr) == 0)
                    {
                        if (this.cmbStatisticType.SelectedIndex == 1)
                        {
                            // Requires an FID column in the result. A missing column throws, ends
                            // the loop and reports the failure through the catch.
                            id = dr["FID"].ToString();
                            this.objControl.UpdateUseFlagbyID(id);
                        }
                    }
                    else
                    {
                        i++;
                        isOK = false;

                    }
                }
                // Only if every row saved, the rows that getQueryData's filters read are marked
                // used (GetQueryData with statistic type -1 returns them ungrouped).
                if (isOK)
                {
                    string sDate = "*";
                    string fDate = "*";
                    if (this.ckbFrom.Checked)
                    {
                        sDate = this.dtpFrom.Value.ToString("yyyy-MM-dd");
                    }
                    if (this.ckbTo.Checked)
                    {
                        fDate = this.dtpTo.Value.ToString("yyyy-MM-dd");
                    }
                    string useflag = "*";
                    switch (this.cmbUseFlag.SelectedIndex)
                    {
                        case 1:
                            useflag = "Y";
                            break;

                        case 2:
                            useflag = "N";
                            break;
                    }
                    double quanlity;
                    // TryParse leaves the quality combo unchanged here, whereas getQueryData
                    // resets it to "*" on a bad value.
                    if (!double.TryParse(this.cmbQuality.Text.Trim(), out quanlity))
                    {
                        quanlity = -1;
                    }
                    // Uses statistic type -1 where the other calls pass SelectedIndex. The storage
                    // text was already normalised by the getQueryData call at the top of this
                    // handler.
                    foreach (DataRow dr in ClsEVRARAScanDataControl.GetQueryData(sDate, fDate, this.txtBarcode.Text.Trim(), this.cmbOperator.Text, -1, this.cmbStorage.Text, string.Empty, string.Empty, this.cmbType.SelectedIndex, this.cmbChannel.Text, this.cmbComport.Text, 0, this.ckbAccurate.Checked, false, 1, useflag, quanlity, this.cmbName.Text.Trim()).Rows)
                    {
                        // Marks rows by their ID here, whereas the per-row step above marks them
                        // by FID.
                        this.objControl.UpdateUseFlagbyID(dr["ID"].ToString());
                    }
                }
                else
                {
                    // The red status label shows how many rows failed. After an exception it holds
                    // the count reached before the throw; on success it shows 0.
                    this.toolStripStatusLabel4.Text = i.ToString();
                    ClsFormInfo.ShowError(this, CommResource.rsSaveDBFail);
                    return;
                }
            }
            catch (Exception exp)
            {
                // Covers exceptions from insertDB2, from the use-flag updates and from the second
                // query alike. Rows handled before the throw keep their changes.
                this.toolStripStatusLabel4.Text = i.ToString();
                ClsFormInfo.ShowError(this, CommResource.rsSaveDBFail, exp);
                return;
            }
            // Reached only after a full success, because both failure paths return first.
            this.tsBtnQuery_Click(null, null);
            // Always 0 here, because isOK stays true only when no insert failed.
            this.toolStripStatusLabel4.Text = i.ToString();
            ClsFormInfo.ShowInformation(this, CommResource.rsSaveDBSuccess);
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {
        }

        private void cmbBillno_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes one selected row at a time by its FID cell. An exception partway through leaves
        /// the earlier deletions done and the grid not refreshed.
        /// </summary>
        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            // SelectedRows holds only rows selected as whole rows, so a selection of single cells
            // can give a count of 0, in which case nothing happens.
            DataGridViewSelectedRowCollection rows = this.dgvData.SelectedRows;
            if ((rows != null) && (rows.Count > 0))
            {
                if (ClsFormInfo.ShowConfirm(this, CommResource.rsDeleteSelect) == DialogResult.OK)
                {
                    string Fid = string.Empty;
                    for (int i = 0; i < rows.Count; i++)
                    {
                        // A bound DBNull cell converts to an empty string, which is passed on as
                        // the ID.
                        Fid = rows[i].Cells["FID"].Value.ToString();
                        this.objControl.DeleteDatabyID(Fid);
                    }
                    // The refresh re-reads the current filters, so rows hidden by filter changes
                    // since the last query will not come back.
                    this.tsBtnQuery_Click(null, null);
                    ClsFormInfo.ShowInformation(this, CommResource.rsDeleteSuccess);
                }
            }
        }

        private void tssbExport_ButtonClick(object sender, EventArgs e)
        {
            // Opens the drop-down list when the main part of the split button is clicked.
            this.tssbExport.ShowDropDown();
        }

        private void tsbtnExport2_Click(object sender, EventArgs e)
        {
            bool normalquery = true;
            this.Export(normalquery, "EXPORT_2");
        }

        /// <summary>
        /// Follows the same steps as Export but writes through objFileOPControl with ExportFZExcel,
        /// so setFileOPControl decides how the file is written.
        /// </summary>
        private void ExportFZ(bool normalquery)
        {
            if (normalquery)
            {
                this.getQueryData();
            }
            else
            {
                this.dtData = this.objControl.getqryTakeStock();
            }
            string fileName = string.Empty;
            this.sfdExport.FileName = "";
            // Same filter choice as Export, so both kinds of export open the dialog on the third
            // file type.
            this.sfdExport.FilterIndex = 3;
            if (DialogResult.OK != this.sfdExport.ShowDialog())
            {
                return ;
            }
            fileName = this.sfdExport.FileName;
            if (!this.objFileOPControl.ExportFZExcel(fileName, true, this.dtData))
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail);
            }
            else
            {
                ClsFormInfo.ShowInformation(this, CommResource.rsExportSuccess);
            }

        }

        private void tsbtnExportFZ_Click(object sender, EventArgs e)
        {
            bool normalquery = true;
            // Passes true, so the export follows the current filter controls rather than the rows
            // the grid shows.
            this.ExportFZ(normalquery);

        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void tsbtnDelDB_Click(object sender, EventArgs e)
        {
            // This path deletes at once without asking for confirmation, unlike the other delete
            // paths.
            this.openconnect();
            try
            {
                // DeleteDB takes no arguments, so what it removes does not depend on any filter on
                // this form.
                this.objControl.DeleteDB();
            }
            catch (Exception exp)
            {
                ClsFormInfo.ShowError(this, CommResource.rsDeleteFailLog, exp);
                return;
            }
            // Unlike the other delete paths, this one does not re-query, so the grid keeps showing
            // the earlier rows.
            ClsFormInfo.ShowInformation(this, CommResource.rsDeleteSuccess);
        }

        protected override void Dispose(bool disposing)
        {
            // Form.Dispose calls this with true and the finalizer calls it with false. Only the
            // true path releases the timer and the menus.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, sizes and filter strings come from the form's resources. Grid DataPropertyName
        /// values must match the column names of the query table, and the FID column must exist for
        /// row delete and save.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmABEXQuery));
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel3 = new ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStrip1 = new ToolStrip();
            this.toolStripLabel2 = new ToolStripLabel();
            this.tsBtnQuery = new ToolStripButton();
            this.tsBtnSetupFile = new ToolStripButton();
            this.tsbtnExport = new ToolStripButton();
            this.tssbExport = new ToolStripSplitButton();
            this.tsbtnExport2 = new ToolStripMenuItem();
            this.tsBtnSetup = new ToolStripButton();
            this.tsBtnSaveDB = new ToolStripButton();
            this.tsbtnDelDB = new ToolStripButton();
            this.tsbtnDelete = new ToolStripButton();
            this.tsbtnExit = new ToolStripButton();
            this.toolStripLabel1 = new ToolStripLabel();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.clearToolStripMenuItem = new ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new ToolStripMenuItem();
            this.disableToolStripMenuItem = new ToolStripMenuItem();
            this.enableToolStripMenuItem2 = new ToolStripMenuItem();
            this.timer1 = new Timer(this.components);
            this.groupBox1 = new GroupBox();
            this.cmbName = new ComboBox();
            this.label9 = new Label();
            this.cmbQuality = new ComboBox();
            this.label8 = new Label();
            this.label7 = new Label();
            this.label10 = new Label();
            this.cmbUseFlag = new ComboBox();
            this.dtpTo = new DateTimePicker();
            this.ckbAccurate = new CheckBox();
            this.cmbStorage = new ComboBox();
            this.dtpFrom = new DateTimePicker();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.cmbChannel = new ComboBox();
            this.label3 = new Label();
            this.cmbStatisticType = new ComboBox();
            this.label2 = new Label();
            this.cmbType = new ComboBox();
            this.label1 = new Label();
            this.cmbComport = new ComboBox();
            this.cmbOperator = new ComboBox();
            this.txtBarcode = new TextBox();
            this.ckbTo = new CheckBox();
            this.ckbFrom = new CheckBox();
            this.lblActualDate = new Label();
            this.dgvData = new DataGridView();
            this.sfdExport = new SaveFileDialog();
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.tsmiDelete = new ToolStripMenuItem();
            this.tsmiCancel = new ToolStripMenuItem();
            this.nType = new DataGridViewTextBoxColumn();
            this.nSubType = new DataGridViewTextBoxColumn();
            this.cBarcode = new DataGridViewTextBoxColumn();
            this.SelfID = new DataGridViewTextBoxColumn();
            this.nAmount = new DataGridViewTextBoxColumn();
            this.nPrice = new DataGridViewTextBoxColumn();
            this.goodsname = new DataGridViewTextBoxColumn();
            this.spec = new DataGridViewTextBoxColumn();
            this.SumAmount = new DataGridViewTextBoxColumn();
            this.units = new DataGridViewTextBoxColumn();
            this.ProductDate = new DataGridViewTextBoxColumn();
            this.ExpireDate = new DataGridViewTextBoxColumn();
            this.MachineNo = new DataGridViewTextBoxColumn();
            this.OPTime = new DataGridViewTextBoxColumn();
            this.dtReceive = new DataGridViewTextBoxColumn();
            this.cBill = new DataGridViewTextBoxColumn();
            this.cComrade = new DataGridViewTextBoxColumn();
            this.ComradeName = new DataGridViewTextBoxColumn();
            this.cStock = new DataGridViewTextBoxColumn();
            this.StockName = new DataGridViewTextBoxColumn();
            this.cOperator = new DataGridViewTextBoxColumn();
            this.OperatorName = new DataGridViewTextBoxColumn();
            this.nChannel = new DataGridViewTextBoxColumn();
            this.nPort = new DataGridViewTextBoxColumn();
            this.Scanner = new DataGridViewTextBoxColumn();
            this.ID = new DataGridViewTextBoxColumn();
            this.FID = new DataGridViewTextBoxColumn();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.dgvData).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            base.SuspendLayout();
            // statusStrip1
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabel3, this.toolStripStatusLabel4, this.toolStripStatusLabel1, this.toolStripStatusLabel2 });
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // toolStripStatusLabel3
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
            this.toolStripStatusLabel3.Spring = true;
            // toolStripStatusLabel4
            resources.ApplyResources(this.toolStripStatusLabel4, "toolStripStatusLabel4");
            this.toolStripStatusLabel4.ForeColor = Color.Red;
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            // toolStripStatusLabel1
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // toolStripStatusLabel2
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // toolStrip1
            this.toolStrip1.ImageScalingSize = new Size(35, 35);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripLabel2, this.tsBtnQuery, this.tsBtnSetupFile, this.tsbtnExport, this.tssbExport, this.tsBtnSetup, this.tsBtnSaveDB, this.tsbtnDelDB, this.tsbtnDelete, this.tsbtnExit, this.toolStripLabel1 });
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // toolStripLabel2
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // tsBtnQuery
            this.tsBtnQuery.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.tsBtnQuery, "tsBtnQuery");
            this.tsBtnQuery.Name = "tsBtnQuery";
            this.tsBtnQuery.Click += new EventHandler(this.tsBtnQuery_Click);
            // tsBtnSetupFile
            resources.ApplyResources(this.tsBtnSetupFile, "tsBtnSetupFile");
            this.tsBtnSetupFile.Name = "tsBtnSetupFile";
            this.tsBtnSetupFile.Click += new EventHandler(this.tsBtnSetupFile_Click);
            // tsbtnExport
            resources.ApplyResources(this.tsbtnExport, "tsbtnExport");
            this.tsbtnExport.Name = "tsbtnExport";
            this.tsbtnExport.Click += new EventHandler(this.tsbtnExport_Click);
            // tssbExport
            this.tssbExport.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tssbExport.DropDownItems.AddRange(new ToolStripItem[] { this.tsbtnExport2 });
            resources.ApplyResources(this.tssbExport, "tssbExport");
            this.tssbExport.Name = "tssbExport";
            this.tssbExport.ButtonClick += new EventHandler(this.tssbExport_ButtonClick);
            // tsbtnExport2
            this.tsbtnExport2.Name = "tsbtnExport2";
            resources.ApplyResources(this.tsbtnExport2, "tsbtnExport2");
            this.tsbtnExport2.Click += new EventHandler(this.tsbtnExport2_Click);
            // tsBtnSetup
            this.tsBtnSetup.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.tsBtnSetup, "tsBtnSetup");
            this.tsBtnSetup.Name = "tsBtnSetup";
            this.tsBtnSetup.Click += new EventHandler(this.tsBtnSetup_Click);
            // tsBtnSaveDB
            resources.ApplyResources(this.tsBtnSaveDB, "tsBtnSaveDB");
            this.tsBtnSaveDB.Name = "tsBtnSaveDB";
            this.tsBtnSaveDB.Click += new EventHandler(this.tsBtnSaveDB_Click);
            // tsbtnDelDB
            resources.ApplyResources(this.tsbtnDelDB, "tsbtnDelDB");
            this.tsbtnDelDB.Name = "tsbtnDelDB";
            this.tsbtnDelDB.Click += new EventHandler(this.tsbtnDelDB_Click);
            // tsbtnDelete
            resources.ApplyResources(this.tsbtnDelete, "tsbtnDelete");
            this.tsbtnDelete.Name = "tsbtnDelete";
            this.tsbtnDelete.Click += new EventHandler(this.tsbtnDelete_Click);
            // tsbtnExit
            resources.ApplyResources(this.tsbtnExit, "tsbtnExit");
            this.tsbtnExit.Name = "tsbtnExit";
            this.tsbtnExit.Click += new EventHandler(this.tsbtnExit_Click);
            // toolStripLabel1
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // contextMenuStrip1
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.clearToolStripMenuItem, this.clearAllToolStripMenuItem, this.disableToolStripMenuItem, this.enableToolStripMenuItem2 });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // clearToolStripMenuItem
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            resources.ApplyResources(this.clearToolStripMenuItem, "clearToolStripMenuItem");
            // clearAllToolStripMenuItem
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            resources.ApplyResources(this.clearAllToolStripMenuItem, "clearAllToolStripMenuItem");
            // disableToolStripMenuItem
            this.disableToolStripMenuItem.Name = "disableToolStripMenuItem";
            resources.ApplyResources(this.disableToolStripMenuItem, "disableToolStripMenuItem");
            // enableToolStripMenuItem2
            this.enableToolStripMenuItem2.Name = "enableToolStripMenuItem2";
            resources.ApplyResources(this.enableToolStripMenuItem2, "enableToolStripMenuItem2");
            // timer1
            this.timer1.Enabled = true;
            this.timer1.Interval = 200;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // groupBox1
            this.groupBox1.Controls.Add(this.cmbName);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.cmbQuality);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.cmbUseFlag);
            this.groupBox1.Controls.Add(this.dtpTo);
            this.groupBox1.Controls.Add(this.ckbAccurate);
            this.groupBox1.Controls.Add(this.cmbStorage);
            this.groupBox1.Controls.Add(this.dtpFrom);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cmbChannel);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cmbStatisticType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbType);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbComport);
            this.groupBox1.Controls.Add(this.cmbOperator);
            this.groupBox1.Controls.Add(this.txtBarcode);
            this.groupBox1.Controls.Add(this.ckbTo);
            this.groupBox1.Controls.Add(this.ckbFrom);
            this.groupBox1.Controls.Add(this.lblActualDate);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new EventHandler(this.groupBox1_Enter);
            // cmbName
            this.cmbName.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbName, "cmbName");
            this.cmbName.Items.AddRange(new object[] { resources.GetString("cmbName.Items") });
            this.cmbName.Name = "cmbName";
            // label9
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // cmbQuality
            this.cmbQuality.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbQuality, "cmbQuality");
            this.cmbQuality.Items.AddRange(new object[] { resources.GetString("cmbQuality.Items") });
            this.cmbQuality.Name = "cmbQuality";
            // label8
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // label7
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // label10
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // cmbUseFlag
            this.cmbUseFlag.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbUseFlag, "cmbUseFlag");
            this.cmbUseFlag.Items.AddRange(new object[] { resources.GetString("cmbUseFlag.Items"), resources.GetString("cmbUseFlag.Items1"), resources.GetString("cmbUseFlag.Items2") });
            this.cmbUseFlag.Name = "cmbUseFlag";
            // dtpTo
            resources.ApplyResources(this.dtpTo, "dtpTo");
            this.dtpTo.Format = DateTimePickerFormat.Custom;
            this.dtpTo.Name = "dtpTo";
            // ckbAccurate
            resources.ApplyResources(this.ckbAccurate, "ckbAccurate");
            this.ckbAccurate.Name = "ckbAccurate";
            this.ckbAccurate.UseVisualStyleBackColor = true;
            // cmbStorage
            this.cmbStorage.DropDownStyle = ComboBoxStyle.Simple;
            resources.ApplyResources(this.cmbStorage, "cmbStorage");
            this.cmbStorage.Items.AddRange(new object[] { resources.GetString("cmbStorage.Items") });
            this.cmbStorage.Name = "cmbStorage";
            // dtpFrom
            resources.ApplyResources(this.dtpFrom, "dtpFrom");
            this.dtpFrom.Format = DateTimePickerFormat.Custom;
            this.dtpFrom.Name = "dtpFrom";
            // label6
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // label5
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // label4
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // cmbChannel
            this.cmbChannel.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbChannel, "cmbChannel");
            this.cmbChannel.Items.AddRange(new object[] { resources.GetString("cmbChannel.Items") });
            this.cmbChannel.Name = "cmbChannel";
            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // cmbStatisticType
            this.cmbStatisticType.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbStatisticType, "cmbStatisticType");
            this.cmbStatisticType.Items.AddRange(new object[] { resources.GetString("cmbStatisticType.Items"), resources.GetString("cmbStatisticType.Items1") });
            this.cmbStatisticType.Name = "cmbStatisticType";
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // cmbType
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbType, "cmbType");
            this.cmbType.Items.AddRange(new object[] { resources.GetString("cmbType.Items"), resources.GetString("cmbType.Items1"), resources.GetString("cmbType.Items2"), resources.GetString("cmbType.Items3"), resources.GetString("cmbType.Items4"), resources.GetString("cmbType.Items5") });
            this.cmbType.Name = "cmbType";
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // cmbComport
            this.cmbComport.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbComport, "cmbComport");
            this.cmbComport.Items.AddRange(new object[] { resources.GetString("cmbComport.Items") });
            this.cmbComport.Name = "cmbComport";
            // cmbOperator
            resources.ApplyResources(this.cmbOperator, "cmbOperator");
            this.cmbOperator.Items.AddRange(new object[] { resources.GetString("cmbOperator.Items") });
            this.cmbOperator.Name = "cmbOperator";
            // txtBarcode
            resources.ApplyResources(this.txtBarcode, "txtBarcode");
            this.txtBarcode.Name = "txtBarcode";
            // ckbTo
            resources.ApplyResources(this.ckbTo, "ckbTo");
            this.ckbTo.Name = "ckbTo";
            this.ckbTo.CheckedChanged += new EventHandler(this.ckbTo_CheckedChanged);
            // ckbFrom
            resources.ApplyResources(this.ckbFrom, "ckbFrom");
            this.ckbFrom.Name = "ckbFrom";
            this.ckbFrom.CheckedChanged += new EventHandler(this.ckbFrom_CheckedChanged);
            // lblActualDate
            resources.ApplyResources(this.lblActualDate, "lblActualDate");
            this.lblActualDate.Name = "lblActualDate";
            // dgvData
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Desktop;
            headerStyle.Font = new Font("ËÎÌå", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dgvData.ColumnHeadersDefaultCellStyle = headerStyle;
            resources.ApplyResources(this.dgvData, "dgvData");
            this.dgvData.Columns.AddRange(new DataGridViewColumn[] { this.nType, this.nSubType, this.cBarcode, this.SelfID, this.nAmount, this.nPrice, this.goodsname, this.spec, this.SumAmount, this.units, this.ProductDate, this.ExpireDate, this.MachineNo, this.OPTime, this.dtReceive, this.cBill, this.cComrade, this.ComradeName, this.cStock, this.StockName, this.cOperator, this.OperatorName, this.nChannel, this.nPort, this.Scanner, this.ID, this.FID });
            this.dgvData.Name = "dgvData";
            this.dgvData.RowTemplate.Height = 20;
            this.dgvData.CellContentClick += new DataGridViewCellEventHandler(this.dgvData_CellContentClick);
            // sfdExport
            this.sfdExport.FileName = "Export";
            resources.ApplyResources(this.sfdExport, "sfdExport");
            // contextMenuStrip2
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] { this.tsmiDelete, this.tsmiCancel });
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            // tsmiDelete
            this.tsmiDelete.Name = "tsmiDelete";
            resources.ApplyResources(this.tsmiDelete, "tsmiDelete");
            this.tsmiDelete.Click += new EventHandler(this.tsmiDelete_Click);
            // tsmiCancel
            this.tsmiCancel.Name = "tsmiCancel";
            resources.ApplyResources(this.tsmiCancel, "tsmiCancel");
            // nType
            this.nType.DataPropertyName = "Type";
            resources.ApplyResources(this.nType, "nType");
            this.nType.Name = "nType";
            this.nType.ReadOnly = true;
            // nSubType
            this.nSubType.DataPropertyName = "SubType";
            resources.ApplyResources(this.nSubType, "nSubType");
            this.nSubType.Name = "nSubType";
            this.nSubType.ReadOnly = true;
            this.nSubType.SortMode = DataGridViewColumnSortMode.NotSortable;
            // cBarcode
            this.cBarcode.DataPropertyName = "Barcode";
            resources.ApplyResources(this.cBarcode, "cBarcode");
            this.cBarcode.Name = "cBarcode";
            this.cBarcode.ReadOnly = true;
            // SelfID
            this.SelfID.DataPropertyName = "SelfID";
            resources.ApplyResources(this.SelfID, "SelfID");
            this.SelfID.Name = "SelfID";
            this.SelfID.ReadOnly = true;
            // nAmount
            this.nAmount.DataPropertyName = "Amount";
            resources.ApplyResources(this.nAmount, "nAmount");
            this.nAmount.MaxInputLength = 14;
            this.nAmount.Name = "nAmount";
            this.nAmount.ReadOnly = true;
            this.nAmount.SortMode = DataGridViewColumnSortMode.NotSortable;
            // nPrice
            this.nPrice.DataPropertyName = "Price";
            resources.ApplyResources(this.nPrice, "nPrice");
            this.nPrice.Name = "nPrice";
            this.nPrice.ReadOnly = true;
            this.nPrice.SortMode = DataGridViewColumnSortMode.NotSortable;
            // goodsname
            this.goodsname.DataPropertyName = "goodsname";
            resources.ApplyResources(this.goodsname, "goodsname");
            this.goodsname.Name = "goodsname";
            this.goodsname.ReadOnly = true;
            // spec
            this.spec.DataPropertyName = "spec";
            resources.ApplyResources(this.spec, "spec");
            this.spec.Name = "spec";
            this.spec.ReadOnly = true;
            // SumAmount
            this.SumAmount.DataPropertyName = "SumAmount";
            resources.ApplyResources(this.SumAmount, "SumAmount");
            this.SumAmount.MaxInputLength = 30;
            this.SumAmount.Name = "SumAmount";
            this.SumAmount.ReadOnly = true;
            // units
            this.units.DataPropertyName = "units";
            resources.ApplyResources(this.units, "units");
            this.units.Name = "units";
            this.units.ReadOnly = true;
            // ProductDate
            this.ProductDate.DataPropertyName = "ProductDate";
            resources.ApplyResources(this.ProductDate, "ProductDate");
            this.ProductDate.Name = "ProductDate";
            this.ProductDate.ReadOnly = true;
            // ExpireDate
            this.ExpireDate.DataPropertyName = "ExpireDate";
            resources.ApplyResources(this.ExpireDate, "ExpireDate");
            this.ExpireDate.Name = "ExpireDate";
            this.ExpireDate.ReadOnly = true;
            // MachineNo
            this.MachineNo.DataPropertyName = "MachineNo";
            resources.ApplyResources(this.MachineNo, "MachineNo");
            this.MachineNo.Name = "MachineNo";
            this.MachineNo.ReadOnly = true;
            // OPTime
            this.OPTime.DataPropertyName = "OPTime";
            resources.ApplyResources(this.OPTime, "OPTime");
            this.OPTime.Name = "OPTime";
            this.OPTime.ReadOnly = true;
            // dtReceive
            this.dtReceive.DataPropertyName = "Receive";
            resources.ApplyResources(this.dtReceive, "dtReceive");
            this.dtReceive.MaxInputLength = 30;
            this.dtReceive.Name = "dtReceive";
            this.dtReceive.ReadOnly = true;
            this.dtReceive.SortMode = DataGridViewColumnSortMode.NotSortable;
            // cBill
            this.cBill.DataPropertyName = "Bill";
            resources.ApplyResources(this.cBill, "cBill");
            this.cBill.Name = "cBill";
            this.cBill.ReadOnly = true;
            // cComrade
            this.cComrade.DataPropertyName = "Comrade";
            resources.ApplyResources(this.cComrade, "cComrade");
            this.cComrade.Name = "cComrade";
            this.cComrade.ReadOnly = true;
            // ComradeName
            this.ComradeName.DataPropertyName = "ComradeName";
            resources.ApplyResources(this.ComradeName, "ComradeName");
            this.ComradeName.Name = "ComradeName";
            this.ComradeName.ReadOnly = true;
            // cStock
            this.cStock.DataPropertyName = "Stock";
            resources.ApplyResources(this.cStock, "cStock");
            this.cStock.Name = "cStock";
            this.cStock.ReadOnly = true;
            // StockName
            this.StockName.DataPropertyName = "StockName";
            resources.ApplyResources(this.StockName, "StockName");
            this.StockName.Name = "StockName";
            this.StockName.ReadOnly = true;
            // cOperator
            this.cOperator.DataPropertyName = "Operator";
            resources.ApplyResources(this.cOperator, "cOperator");
            this.cOperator.Name = "cOperator";
            this.cOperator.ReadOnly = true;
            // OperatorName
            this.OperatorName.DataPropertyName = "OperatorName";
            resources.ApplyResources(this.OperatorName, "OperatorName");
            this.OperatorName.Name = "OperatorName";
            this.OperatorName.ReadOnly = true;
            // nChannel
            this.nChannel.DataPropertyName = "Channel";
            resources.ApplyResources(this.nChannel, "nChannel");
            this.nChannel.Name = "nChannel";
            this.nChannel.ReadOnly = true;
            // nPort
            this.nPort.DataPropertyName = "Port";
            resources.ApplyResources(this.nPort, "nPort");
            this.nPort.Name = "nPort";
            this.nPort.ReadOnly = true;
            // Scanner
            this.Scanner.DataPropertyName = "Scanner";
            resources.ApplyResources(this.Scanner, "Scanner");
            this.Scanner.Name = "Scanner";
            // ID
            this.ID.DataPropertyName = "ID";
            resources.ApplyResources(this.ID, "ID");
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            // FID
            this.FID.DataPropertyName = "FID";
            resources.ApplyResources(this.FID, "FID");
            this.FID.Name = "FID";
            this.FID.ReadOnly = true;
            // frmABEXQuery
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.dgvData);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.toolStrip1);
            base.Controls.Add(this.statusStrip1);
            base.Name = "frmABEXQuery";
            base.Load += new EventHandler(this.frmQeury_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.dgvData).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
