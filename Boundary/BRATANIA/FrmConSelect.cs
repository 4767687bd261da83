/*
 * Lets the user edit per-field filter conditions for goods and the word that joins them, then
 * writes them back through ClsFileFormatControl. LoadData reads the conditions into dtData, adds a
 * column holding each stored value in display form, and binds the grid to it; the join choice is
 * read separately. On OK every row is first checked and converted back into cReducedValue, and the
 * rows and the join choice are saved only when all rows pass, so a bad number leaves nothing
 * written. Clear wipes the stored conditions and reloads the grid.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;
using DBAccess.EAI;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 下载商品的筛选条件
    /// 参数“数据筛选”（ClsGlobal.defaultSelectDataSetting）打开时，下载商品之前显示本窗体。每个商品字段的
    /// 条件（运算符 cOperator、值 cReducedValue）和条件连接符（GOODSSELECT 的 CONSEPARATE）保存在
    /// FileFormat 中，由 ClsFileFormatControl.getSelectCon 接到读取商品的 SQL 后面：
    /// 本地商品表按字段名，业务数据库按映射的字段（cCustField）。值按 SQL 常量保存：文字加引号，数值不加。
    /// </summary>
    public partial class FrmConSelect : Form
    {
        /// <summary>
        /// Name of the editable column added at load; the designer column cValue binds to it
        /// through DataPropertyName.
        /// </summary>
        private const string COLUMNVALUE = "cValue";

        private ClsFormProcess2 pClsFormProcess = null;
        private ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();
        /// <summary>
        /// Null until LoadData gets a table; btnOK treats null as nothing to save.
        /// </summary>
        private DataTable dtData = null;

        public FrmConSelect()
        {
            InitializeComponent();
        }

        private void FrmConSelect_Load(object sender, EventArgs e)
        {
            if (null == pClsFormProcess)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            LoadData();
        }

        /// <summary>
        /// 读取条件：本地下载（没有业务数据库，或按本地查询）列出导入的字段，否则列出映射了业务数据库字段的字段
        /// </summary>
        private void LoadData()
        {
            // Local when no business database is used or local querying is chosen; this decides
            // which fields getFileFormatSelect returns.
            bool isLocal = !ClsGlobal.isInsertSoftwareDB || ClsGlobal.isLocalQuery;
            // Unbinding first lets the grid drop the previous table before a reload after Clear.
            dgFields.DataSource = null;
            dtData = objFileFormatControl.getFileFormatSelect(ClsFileFormatControl.FILEGOODS, isLocal);
            if (dtData == null)
            {
                return;
            }
            dtData.Columns.Add(COLUMNVALUE, typeof(string));
            foreach (DataRow row in dtData.Rows)
            {
                // 表格的运算符列只接受列表中的运算符，其他值按没有条件显示。
                if (!cOperator.Items.Contains(row["cOperator"].ToString()))
                {
                    row["cOperator"] = string.Empty;
                }
                // For example, a stored 'O''Brien' is shown as O'Brien; numbers are shown
                // unchanged.
                row[COLUMNVALUE] = GetDisplayValue(row["cReducedValue"].ToString());
            }
            // AcceptChanges makes the load-time rewrites part of the rows' original state, so only
            // the user's edits count as changes.
            dtData.AcceptChanges();
            // Without this the grid would add a column for every table column, such as
            // cReducedValue and bisNumber; the designer columns bind by DataPropertyName.
            dgFields.AutoGenerateColumns = false;
            dgFields.DataSource = dtData.DefaultView;

            string separate = objFileFormatControl.getFileFormatValue(ClsFileFormatControl.FILEGOODS + "SELECT", ClsFileFormatControl.SELECTCONSEPARATE);
            // cmbConSeparate shows texts and cmbConSeparateFlag holds the stored values at the
            // same indexes; a stored value not in the list (IndexOf gives -1) selects the first
            // item.
            cmbConSeparate.SelectedIndex = Math.Max(0, cmbConSeparateFlag.Items.IndexOf(separate.Trim().ToLower()));
        }

        /// <summary>
        /// 保存的值去掉 SQL 字符串常量的引号后显示
        /// </summary>
        private static string GetDisplayValue(string value)
        {
            // Only a value wrapped in single quotes at both ends is unquoted, and doubled inner
            // quotes become one; a lone ' has length 1 and is returned as is.
            if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
            {
                return value.Substring(1, value.Length - 2).Replace("''", "'");
            }
            return value;
        }

        /// <summary>
        /// 确定：检查并保存全部条件后关闭
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dtData == null)
            {
                // With nothing loaded the form closes without reporting OK.
                this.Close();
                return;
            }
            // Commits a cell still being edited, so the loop reads the last typed value.
            dgFields.EndEdit();
            foreach (DataRow row in dtData.Rows)
            {
                string op = row["cOperator"].ToString();
                // Values are trimmed, so a value made only of spaces counts as empty.
                string value = row[COLUMNVALUE].ToString().Trim();
                if (op.Length == 0 || value.Length == 0)
                {
                    // 运算符或值有一个为空，这个字段就没有条件。
                    row["cOperator"] = string.Empty;
                    row["cReducedValue"] = string.Empty;
                    continue;
                }
                // Any bisNumber other than Y is treated as text.
                if (row["bisNumber"].ToString().Equals("Y"))
                {
                    double number;
                    // Float accepts a sign, a decimal point, an exponent and surrounding spaces
                    // but no thousands separator: 1e3 passes and is stored as 1000, while 1,000
                    // fails.
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        ClsFormInfo.ShowWarning(this, "条件值必须是数字：" + row["ctitle"].ToString());
                        // Returning here keeps the dialog open and saves nothing, though rows
                        // already processed keep their converted values in dtData.
                        return;
                    }
                    row["cReducedValue"] = number.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    // Text values are stored in the form produced by ClsCommon.GetSqlString.
                    row["cReducedValue"] = ClsCommon.GetSqlString(value);
                }
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                foreach (DataRow row in dtData.Rows)
                {
                    objFileFormatControl.updateFileFormatSELECT(row);
                }
                // The flag stored is the cmbConSeparateFlag item at the index selected in
                // cmbConSeparate; with no selection, index 0 is used.
                objFileFormatControl.updateFileFormatValueSELECT(ClsFileFormatControl.FILEGOODS + "SELECT", ClsFileFormatControl.SELECTCONSEPARATE,
                    cmbConSeparateFlag.Items[Math.Max(0, cmbConSeparate.SelectedIndex)].ToString());
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowSaveFail(this, ex);
                // On a save failure the dialog stays open and DialogResult is not set.
                return;
            }
            finally
            {
                // Runs on success and failure alike, so the wait cursor never stays on.
                Cursor.Current = Cursors.Default;
            }
            // When the form is shown with ShowDialog, setting DialogResult closes it and returns
            // OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 清除条件：清除全部商品字段的条件
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing acts on the stored conditions at once, not on unsaved grid edits, which
                // the reload then discards.
                objFileFormatControl.clearFileFormatSelect(ClsFileFormatControl.FILEGOODS);
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, Resources.rsOPFail, ex);
                // On failure the grid keeps its current contents.
                return;
            }
            LoadData();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void dgFields_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Suppresses the default error dialog for grid binding errors, such as a value the
            // operator column cannot display, and cancels the failing change.
            e.ThrowException = false;
            e.Cancel = true;
        }
    }
}
