/*
 * Compares recorded quantities with scanned quantities for the chosen difference type and shows
 * the result in a grid that can be exported to Excel. The query button first fills in missing
 * product fields on the scan data. It then runs the stock or the bill comparison with the date
 * bounds and barcode from the screen, adds a computed difference column and, if asked, keeps only
 * the rows that differ. The result is held in dtData, which both the grid and the export read, so
 * export only has data after a successful query.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Boundary.BRATANIA;
using Control.STK;
using DBAccess.EAI;

namespace Boundary.STK
{
    /// <summary>
    /// 盘点差异查询窗体：商品资料的库存数量与盘点扫描数量对比（GetDiffQueryData），
    /// 或单据数量与入库/出库扫描数量对比（GetAcceptDiffQueryData），列出差异并可导出 Excel。
    /// </summary>
    public partial class frmXSLDiffQuery : Form
    {
        /// <summary>
        /// 差异类型下拉框的序号：0 盘点差异（商品资料），1 入库差异（单据），2 出库差异（单据）。
        /// 单据差异对比的扫描类型 nOrginType 为序号减 1（0 入库，1 出库）。
        /// </summary>
        private const int DIFFTYPESTOCK = 0;

        /// <summary>
        /// 差异数量列名：扫描数量减账面数量。
        /// </summary>
        private const string DIFFFIELD = "diffqty";

        private ClsFormProcess2 pClsFormProcess;
        private ClsDataOPControl objDataOPControl = new ClsDataOPControl();
        private ClsFileOPControl objFileOPControl = new ClsFileOPControl();
        private ClsScanDataControl objScanDataControl = new ClsScanDataControl();
        /// <summary>
        /// 表格显示的数据，导出也用它。
        /// </summary>
        private DataTable dtData;

        public frmXSLDiffQuery()
        {
            InitializeComponent();
        }

        private void frmXSLDiffQuery_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                // Created only on the first load and then reused for the form's lifetime.
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            ClsFormProcess1.SetupDataGridView(dgvData);
            // With auto-generation off, the grid shows only the columns defined on it; table
            // columns that have no matching grid column are not added.
            dgvData.AutoGenerateColumns = false;
            // Starting on index 0 makes the stock (product data) comparison the default each time
            // the form opens.
            cmbDiffType.SelectedIndex = DIFFTYPESTOCK;
        }

        private void ckbFrom_CheckedChanged(object sender, EventArgs e)
        {
            dtpFrom.Enabled = ckbFrom.Checked;
        }

        private void ckbTo_CheckedChanged(object sender, EventArgs e)
        {
            dtpTo.Enabled = ckbTo.Checked;
        }

        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // On failure dtData is set to null, so export reports no data until a query
                // succeeds.
                dtData = getQueryData();
            }
            catch (Exception ex)
            {
                dtData = null;
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // 单号列只有单据差异才有。
            BillNo.Visible = cmbDiffType.SelectedIndex != DIFFTYPESTOCK;
            dgvData.DataSource = dtData;
            // The status label shows the row count, or "0" when the query returned no table.
            toolStripStatusLabel1.Text = (dtData == null) ? "0" : dtData.Rows.Count.ToString();
        }

        /// <summary>
        /// 按画面条件查询差异数据，加上差异数量列；勾选“只显示有差异的商品”时去掉差异为 0 的行。
        /// </summary>
        private DataTable getQueryData()
        {
            // 新收到的扫描数据先按商品资料补上商品编码等，差异对比才能按商品编码关联。
            objScanDataControl.updateNullScanData(ClsGlobal.isLocalQuery);
            // A date bound whose checkbox is unchecked is passed as "*" instead of a formatted
            // date.
            string dateStart = "*";
            string dateEnd = "*";
            if (ckbFrom.Checked)
            {
                dateStart = dtpFrom.Value.ToString(ClsGlobal.dtShortFormat);
            }
            if (ckbTo.Checked)
            {
                dateEnd = dtpTo.Value.ToString(ClsGlobal.dtShortFormat);
            }
            string barcode = txtBarcode.Text.Trim();
            DataTable dt;
            if (cmbDiffType.SelectedIndex == DIFFTYPESTOCK)
            {
                dt = objDataOPControl.GetDiffQueryData(dateStart, dateEnd, barcode, "*", "*", "*", "*", ckbAccurate.Checked);
            }
            else
            {
                // Index 1 gives scan type 0 and index 2 gives scan type 1.
                dt = objDataOPControl.GetAcceptDiffQueryData(cmbDiffType.SelectedIndex - 1, dateStart, dateEnd, barcode, "*", "*", "*", "*", ckbAccurate.Checked);
            }
            if (dt == null)
            {
                return null;
            }
            dt.Columns.Add(DIFFFIELD, typeof(double));
            foreach (DataRow dr in dt.Rows)
            {
                // Worked example: checkqty 12 and stockqty 10 give 2, and an unscanned product
                // with stockqty 5 gives -5. Rounding to 6 places removes binary residue: 0.3 - 0.1
                // is 0.19999999999999998 and is stored as 0.2. Equal quantities therefore give
                // exactly 0 for the filter below.
                dr[DIFFFIELD] = Math.Round(getNumber(dr["checkqty"]) - getNumber(dr["stockqty"]), 6);
            }
            if (!ckbOnlyDiff.Checked)
            {
                return dt;
            }
            // Clone copies only the schema, including the diffqty column, so ImportRow can copy
            // the kept rows with their values.
            DataTable dtDiff = dt.Clone();
            foreach (DataRow dr in dt.Rows)
            {
                // The unboxing cast holds because the loop above gave every row a double in this
                // column.
                if ((double)dr[DIFFFIELD] != 0)
                {
                    dtDiff.ImportRow(dr);
                }
            }
            return dtDiff;
        }

        /// <summary>
        /// 数量字段转为数值，空值（未扫描的商品没有扫描数量）为 0。
        /// </summary>
        private static double getNumber(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return 0;
            }
            try
            {
                // With invariant culture, the text "1.5" reads as 1.5 whatever the machine locale.
                // Text that is not a number, or a type with no double conversion, counts as 0
                // instead of failing the whole query.
                return Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return 0;
            }
            catch (InvalidCastException)
            {
                return 0;
            }
        }

        /// <summary>
        /// 把表格里显示的列（表头为标题行）导出为 Excel 文件。
        /// </summary>
        private void tsbtnExport_Click(object sender, EventArgs e)
        {
            if (dtData == null || dtData.Rows.Count == 0)
            {
                ClsFormInfo.ShowWarning(this, BRATENO.Properties.CommResource.rsNoData);
                return;
            }
            sfdExport.FileName = "";
            if (DialogResult.OK != sfdExport.ShowDialog())
            {
                return;
            }
            // The grid is passed along with the table so the export can follow its displayed
            // columns and headers; a false return shows the failure message.
            if (!objFileOPControl.ExportDiffExcel2(sfdExport.FileName, true, dtData, dgvData))
            {
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail);
                return;
            }
            ClsFormInfo.ShowInformation(this, BRATENO.Properties.CommResource.rsExportSuccess);
        }

        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
