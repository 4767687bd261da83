/*
 * Runs the asset query screen. The filters on screen become strings, with "*" for any filter left
 * open, and go to the scan data control; the result is kept in dtData and bound to the grid.
 * Before every read, getQueryData first fills in asset details that scan records lack, so the
 * query, the export and the refresh after a delete all see completed rows. Subclasses pass their
 * own control through the protected constructor and override QueryData, ExportExcel and
 * iniComboxData, and ApplyCaptions lets them relabel the screen from their own resources.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Boundary.BRATANIA;
using Control.STK;
using DBAccess.EAI;
using BRATENO.Properties;

namespace Boundary.STK
{
    /// <summary>
    /// 资产查询：扫描到的资产和资产清单中还没有扫描到的资产，按扫描日期、资产编码、使用者、部门、
    /// 购置日期和领用日期查询；可导出Excel，可按条件删除扫描记录。
    /// frmASSETMain opens it for the ASSET editions other than ASSETTWO/3/4/5, which get
    /// frmASSETTWOQuery (the same screen over ClsASSETTWOScanDataControl).
    /// </summary>
    public partial class frmASSETQuery : Form
    {
        #region 窗体变量声明
        /// <summary>
        /// 资产扫描数据控制类
        /// </summary>
        protected ClsASSETScanDataControl objControl;
        /// <summary>
        /// 最近一次查询的结果
        /// </summary>
        protected DataTable dtData;
        /// <summary>
        /// Created on the first Load only; a later Load reuses it rather than building a second
        /// one.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;
        #endregion

        #region 构造函数
        public frmASSETQuery()
            : this(new ClsASSETScanDataControl())
        {
        }

        /// <summary>
        /// 用指定的资产扫描数据控制类创建查询窗体
        /// </summary>
        protected frmASSETQuery(ClsASSETScanDataControl control)
        {
            InitializeComponent();
            // Every query, delete and choice list goes through this control, so a subclass changes
            // the data source just by passing its own control here.
            objControl = control;
        }
        #endregion

        #region 控件事件
        private void frmASSETQuery_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            ClsFormProcess1.SetupDataGridView(dgvData);
            dgvData.AutoGenerateColumns = false;
            // Called directly so the date pickers start enabled or disabled to match the designer
            // state of their check boxes, before the user clicks any of them.
            ckbDate_CheckedChanged(null, null);
            // The stock choices are "*" first, then the values from getStock.
            FillComBox(cmbStock, objControl.getStock());
            // Hook for a subclass's extra choice lists; it does nothing here.
            iniComboxData();
        }

        /// <summary>
        /// 日期条件：勾选后对应的日期才可以选择，并参与查询
        /// </summary>
        private void ckbDate_CheckedChanged(object sender, EventArgs e)
        {
            dtpFrom.Enabled = ckbFrom.Checked;
            dtpTo.Enabled = ckbTo.Checked;
            dtpBuyFrom.Enabled = ckbBuyFrom.Checked;
            dtpBuyTo.Enabled = ckbBuyTo.Checked;
            dtpUseFrom.Enabled = ckbUseFrom.Checked;
            dtpUseTo.Enabled = ckbUseTo.Checked;
        }

        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the cursor even when the query throws.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                getQueryData();
                // If the query returns null, the grid keeps its previous rows and count.
                if (dtData != null)
                {
                    dgvData.DataSource = dtData;
                    // The two asset queries return different columns; a column the result does
                    // not have is hidden. FID is the record key and is never shown.
                    foreach (DataGridViewColumn col in dgvData.Columns)
                    {
                        col.Visible = col != FID && dtData.Columns.Contains(col.DataPropertyName);
                    }
                    // The status bar shows the number of rows returned, not the number of visible
                    // columns.
                    toolStripStatusLabel2.Text = dtData.Rows.Count.ToString();
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
            // The export re-reads the rows with the filters on screen.
            getQueryData();
            // A null or empty result warns and stops before the save dialog opens.
            if (dtData == null || dtData.Rows.Count == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsNoData);
                return;
            }
            // Cleared so the dialog does not start with the last exported file name.
            sfdExport.FileName = "";
            if (DialogResult.OK != sfdExport.ShowDialog())
            {
                return;
            }
            // ExportExcel is virtual, so a subclass's file format is used here.
            if (!ExportExcel(sfdExport.FileName, dtData))
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail);
                return;
            }
            ClsFormInfo.ShowInformation(this, CommResource.rsExportSuccess);
        }

        private void tsbtnDelete_Click(object sender, EventArgs e)
        {
            // Nothing is deleted unless the user confirms with OK.
            DialogResult rsRE = ClsFormInfo.ShowConfirm(this, Resources.rsDeleteQueryData);
            if (rsRE != DialogResult.OK)
            {
                return;
            }
            try
            {
                // Deletes the scanned records that match the filters on screen; the asset list
                // itself (Goods) is not touched.
                objControl.DeleteQueryData(getDateValue(ckbFrom, dtpFrom), getDateValue(ckbTo, dtpTo),
                    txtBarcode.Text.Trim(), txtbBatch.Text.Trim(), "*", getComboValue(cmbStock), 0, ckbAccurate.Checked, "*",
                    getDateValue(ckbBuyFrom, dtpBuyFrom), getDateValue(ckbBuyTo, dtpBuyTo),
                    getDateValue(ckbUseFrom, dtpUseFrom), getDateValue(ckbUseTo, dtpUseTo));
            }
            catch (Exception ex)
            {
                // On failure the grid is not refreshed, so it still shows the rows as they were
                // before the attempt.
                ClsFormInfo.ShowDeleteFail(this, ex);
                return;
            }
            // Re-queries with the same filters so the deleted rows leave the grid before success
            // is reported.
            tsBtnQuery_Click(null, null);
            ClsFormInfo.ShowDeleteSuccess(this);
        }

        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 子程序
        /// <summary>
        /// 初始化本窗体另外的下拉条件
        /// </summary>
        protected virtual void iniComboxData()
        {
        }

        /// <summary>
        /// 按界面上的条件查询：先把扫描记录中还没有资产资料的补全，再查询
        /// </summary>
        private void getQueryData()
        {
            // Asset details come from the business database when one is configured and the query
            // is not set to local; otherwise from the local asset list (Goods).
            bool isLocal = ClsGlobal.isLocalQuery || !ClsGlobal.isInsertSoftwareDB;
            // The connection is opened only when details come from the business database.
            if (!isLocal)
            {
                openconnect();
            }
            // Must run before QueryData, so that the rows read already carry the filled-in asset
            // details.
            objControl.updateNullScanDataAsset(isLocal);
            // Each unticked date and an empty stock box pass "*", so that filter drops out of the
            // query.
            dtData = QueryData(getDateValue(ckbFrom, dtpFrom), getDateValue(ckbTo, dtpTo),
                txtBarcode.Text.Trim(), txtbBatch.Text.Trim(), getComboValue(cmbStock),
                getDateValue(ckbBuyFrom, dtpBuyFrom), getDateValue(ckbBuyTo, dtpBuyTo),
                getDateValue(ckbUseFrom, dtpUseFrom), getDateValue(ckbUseTo, dtpUseTo), ckbAccurate.Checked);
        }

        /// <summary>
        /// 查询资产数据；"*" 表示该条件不限
        /// </summary>
        protected virtual DataTable QueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strStock,
            string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo, bool isAccurate)
        {
            // The "*" and 0 arguments fill filters that this screen has no control for.
            return objControl.GetQueryData(strFrom, strTo, strBarcode, strbatch, "*", strStock, 0, isAccurate, "*",
                strBuyFrom, strBuyTo, strUseFrom, strUseTo);
        }

        /// <summary>
        /// 导出Excel文件（带标题行）
        /// </summary>
        protected virtual bool ExportExcel(string filename, DataTable dtExport)
        {
            ClsASSETFileOPControl objFileOPControl = new ClsASSETFileOPControl();
            // A new file control is made for each export; nothing is kept between exports.
            return objFileOPControl.ExportExcel(filename, true, dtExport);
        }

        /// <summary>
        /// 用另一个资源（子窗体的）设置标题、条件标签和列标题；资源中没有的保持不变
        /// </summary>
        protected void ApplyCaptions(ComponentResourceManager resources)
        {
            // "$this" is the key under which a designer resource file keeps the form's own
            // properties, such as its title.
            resources.ApplyResources(this, "$this");
            // Only controls placed directly in groupBox1 are relabelled; controls nested inside
            // them are not.
            foreach (System.Windows.Forms.Control ctrl in groupBox1.Controls)
            {
                resources.ApplyResources(ctrl, ctrl.Name);
            }
            foreach (DataGridViewColumn col in dgvData.Columns)
            {
                // Columns are looked up by Name, so a subclass resource must use the same column
                // names.
                resources.ApplyResources(col, col.Name);
            }
        }

        private void openconnect()
        {
            // Only the first three letters of the configured software name are compared; a name
            // starting with WEB opens no connection here.
            if (ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB"))
            {
                return;
            }
            if (ClsGlobal.objDataConnect == null)
            {
                // Created on first use and kept in ClsGlobal, so later queries reuse the same
                // object.
                ClsGlobal.objDataConnect = new ClsDataConnect();
            }
            ClsGlobal.objDataConnect.OpenConnection();
        }

        private static string getDateValue(CheckBox ckb, DateTimePicker dtp)
        {
            // An unticked date returns "*"; a ticked one returns the picker's date in
            // ClsGlobal.dtShortFormat.
            if (!ckb.Checked)
            {
                return "*";
            }
            return dtp.Value.ToString(ClsGlobal.dtShortFormat);
        }

        /// <summary>
        /// 下拉条件的值：空或 "*" 表示不限
        /// </summary>
        protected static string getComboValue(ComboBox cmb)
        {
            // Text is read rather than the selected item, so a value typed into the box is used
            // too; a typed "*" passes through unchanged.
            string strValue = cmb.Text.Trim();
            if (strValue.Length == 0)
            {
                return "*";
            }
            return strValue;
        }

        /// <summary>
        /// 填充下拉条件："*" 在最前，其后是表中第一列的各个值；原来的选择仍在时保留
        /// </summary>
        protected static void FillComBox(ComboBox comFill, DataTable dt)
        {
            // The current choice is saved before the list is cleared, so it can be selected again
            // afterwards.
            string strtext = comFill.Text.Trim();
            comFill.Items.Clear();
            comFill.Items.Add("*");
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string str = dr[0].ToString().Trim();
                    // Blank and repeated values are skipped; for example, rows "A", "A", "" give
                    // the items "*", "A".
                    if (str.Length > 0 && !comFill.Items.Contains(str))
                    {
                        comFill.Items.Add(str);
                    }
                }
            }
            if (strtext.Length == 0)
            {
                strtext = "*";
            }
            // IndexOf gives -1 when the earlier choice is no longer listed, and the next step then
            // falls back to "*" at index 0.
            comFill.SelectedIndex = comFill.Items.IndexOf(strtext);
            if (comFill.SelectedIndex == -1)
            {
                comFill.SelectedIndex = 0;
            }
        }
        #endregion
    }
}
