/*
 * Edits, for each data type, the business-database table name, read condition and field mapping.
 * The visible type in cmbFileType picks the key at the same index in cmbFileTypeParams. LoadData
 * reads the "<key>DB" TABLENAME and CONDITION values and the field table through
 * ClsFileFormatControl, and keeps the loaded text for change detection. Save writes the table
 * name, the condition (empty becomes "1=1") and only the changed grid rows, then reloads. Test
 * refuses while edits are unsaved, builds the read SQL from the saved settings and runs it with "
 * and 1=0" on the shared ClsGlobal.objDataConnect. Exit returns OK if anything was saved.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;
using DBAccess.EAI;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 业务数据库设置
    /// 每类数据在业务软件数据库中的表名、读取条件（FileFormat 中 &lt;类型&gt;DB 的 TABLENAME、CONDITION）和
    /// 各字段对应的数据库字段（cCustField）。ClsFileFormatControl 按这些设置生成读取商品、单据等的 SQL，
    /// 扫描数据（EXPORT，表为 EXPORTDB 的 TABLENAME）按它生成写入业务数据库的 insert 语句。
    /// 保存过设置后关闭时返回 DialogResult.OK。
    /// </summary>
    public partial class FrmParameterDB : Form
    {
        private ClsFormProcess2 pClsFormProcess = null;
        /// <summary>
        /// One instance both reads and writes the settings for every type the form shows.
        /// </summary>
        private ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();
        /// <summary>
        /// Field table for the current type; it is null when no type is selected or getFileFormat
        /// returned null, and its row change state drives HasChanges and Save.
        /// </summary>
        private DataTable dtData = null;

        /// <summary>
        /// 载入时的表名和条件，用来判断是否有未保存的修改
        /// </summary>
        private string loadedTableName = string.Empty;
        private string loadedCondition = string.Empty;

        /// <summary>
        /// 是否保存过设置
        /// </summary>
        private bool isSaved = false;

        public FrmParameterDB()
        {
            InitializeComponent();
        }

        private void FrmParameterDB_Load(object sender, EventArgs e)
        {
            if (null == pClsFormProcess)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            // With an empty list nothing is loaded and dtData stays null, so Save returns without
            // doing anything.
            if (cmbFileType.Items.Count > 0)
            {
                // 选中第一项时由 SelectedIndexChanged 载入设置。
                cmbFileType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 当前数据类型（cmbFileTypeParams 与 cmbFileType 的项一一对应）
        /// </summary>
        private string GetFileType()
        {
            // With no selection this returns an empty string, which makes LoadData, Save and Test
            // return early.
            if (cmbFileType.SelectedIndex < 0)
            {
                return string.Empty;
            }
            // Relies on cmbFileTypeParams having at least as many items as cmbFileType; for
            // example, index 2 picks the third key.
            return cmbFileTypeParams.Items[cmbFileType.SelectedIndex].ToString();
        }

        private void cmbFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 换类型时重新载入，未保存的修改不保留。
            LoadData();
        }

        /// <summary>
        /// 恢复：重新载入当前类型保存的设置
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Rereads the stored settings, discarding text and grid edits because a fresh table is
            // bound.
            LoadData();
        }

        private void LoadData()
        {
            // Unbinds first so the grid does not keep showing the previous type's rows if the new
            // type has no table.
            dgFields.DataSource = null;
            dtData = null;
            txtTableName.Text = string.Empty;
            txtCondition.Text = string.Empty;
            string fileType = GetFileType();
            if (fileType.Length == 0)
            {
                return;
            }
            // The section is the type key plus "DB"; for example, type EXPORT reads section
            // EXPORTDB.
            loadedTableName = objFileFormatControl.getFileFormatValue(fileType + "DB", ClsFileFormatControl.TABLENAME);
            loadedCondition = objFileFormatControl.getFileFormatValue(fileType + "DB", ClsFileFormatControl.CONDITION);
            txtTableName.Text = loadedTableName;
            txtCondition.Text = loadedCondition;
            dtData = objFileFormatControl.getFileFormat(fileType);
            if (dtData != null)
            {
                // Only the designer columns bound by DataPropertyName (cfieldName, ctitle,
                // cCustField) are shown; other table columns stay hidden.
                dgFields.AutoGenerateColumns = false;
                dgFields.DataSource = dtData.DefaultView;
            }
        }

        private bool HasChanges()
        {
            // Commits the cell being edited so its value is counted by GetChanges.
            dgFields.EndEdit();
            // Both sides are trimmed, so a change in surrounding whitespace alone is not treated
            // as an edit.
            if (!txtTableName.Text.Trim().Equals(loadedTableName.Trim()) || !txtCondition.Text.Trim().Equals(loadedCondition.Trim()))
            {
                return true;
            }
            // GetChanges returns null when no row was added, modified or deleted.
            return dtData != null && dtData.GetChanges() != null;
        }

        /// <summary>
        /// 保存当前类型的表名、条件和字段对应
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            string fileType = GetFileType();
            if (fileType.Length == 0 || dtData == null)
            {
                return;
            }
            // Commits a pending cell edit before the changed rows are collected.
            dgFields.EndEdit();
            string tableName = txtTableName.Text.Trim();
            string condition = txtCondition.Text.Trim();
            // The table name is required; the condition may be left empty.
            if (tableName.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtTableName.Focus();
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                objFileFormatControl.updateFileFormatValue(fileType + "DB", ClsFileFormatControl.TABLENAME, tableName);
                // An empty condition is stored as "1=1", which is always true, so the stored
                // condition is never empty.
                objFileFormatControl.updateFileFormatValue(fileType + "DB", ClsFileFormatControl.CONDITION, condition.Length == 0 ? "1=1" : condition);
                // Each changed row is written separately; if one write throws, the values already
                // written are not undone here.
                DataTable changes = dtData.GetChanges();
                if (changes != null)
                {
                    foreach (DataRow row in changes.Rows)
                    {
                        objFileFormatControl.updateFileFormat(row);
                    }
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowSaveFail(this, ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // Reloading resets the loaded text and the table's change state, so HasChanges is
            // false until the next edit.
            isSaved = true;
            LoadData();
            ClsFormInfo.ShowEditSuccess(this);
        }

        /// <summary>
        /// 测试：按保存的设置生成读取语句，在业务数据库上执行（不取数据行），检查表名、条件和字段
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            string fileType = GetFileType();
            if (fileType.Length == 0)
            {
                return;
            }
            // The test uses the saved settings, so unsaved edits would not be the ones checked.
            if (HasChanges())
            {
                ClsFormInfo.ShowWarning(this, "设置已修改，请先保存再测试！");
                return;
            }
            string sql = objFileFormatControl.getSQLCommand(fileType, false);
            if (sql.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                return;
            }
            DataSet ds = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The shared connection is created on first use, with the ODBC class when DBType
                // is "ODBC", and kept in ClsGlobal for reuse.
                if (ClsGlobal.objDataConnect == null)
                {
                    if (ClsGlobal.DBType.Equals(ClsDataConnect.DBTYPEODBC))
                    {
                        ClsGlobal.objDataConnect = new ClsODBCDataConnect();
                    }
                    else
                    {
                        ClsGlobal.objDataConnect = new ClsDataConnect();
                    }
                }
                ClsGlobal.objDataConnect.OpenConnection();
                if (!ClsGlobal.objDataConnect.opstate)
                {
                    ClsFormInfo.ShowError(this, Resources.rsConnectDBFail);
                    return;
                }
                // Appending " and 1=0" returns no rows but still makes the database check the
                // table, condition and fields; with condition "1=1" the statement ends "1=1 and
                // 1=0".
                ds = ClsGlobal.objDataConnect.DataQuery(sql + " and 1=0");
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, Resources.rsOPFail, ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // A missing result is treated as failure, and the SQL is shown so the settings can be
            // checked.
            if (ds == null || ds.Tables.Count == 0)
            {
                ClsFormInfo.ShowError(this, Resources.rsOPFail + Environment.NewLine + sql);
                return;
            }
            ClsFormInfo.ShowInformation(this, Resources.rsOPSuccess + Environment.NewLine + sql);
        }

        /// <summary>
        /// 退出：保存过设置时返回 OK（用窗口的关闭按钮退出时为 Cancel）
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // For a modal form, setting DialogResult closes it; a non-modal form has to be closed
            // explicitly.
            this.DialogResult = isSaved ? DialogResult.OK : DialogResult.Cancel;
            if (!this.Modal)
            {
                this.Close();
            }
        }

        private void dgFields_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Stops the grid from throwing on values it cannot convert, so no exception dialog
            // appears.
            e.ThrowException = false;
            e.Cancel = true;
        }
    }
}
