/*
 * Adds two toolbar entries to the shared inventory-difference query form: an import button that
 * empties the local goods table and then loads goods from a chosen Excel file, and a drop-down
 * whose two items export the current difference rows to an .xls file. The constructor builds both
 * entries, and AddToolItem places them and takes their captions from this form's resources, keyed
 * by item name. The export handler finds the base form's private toolbar and grid by control name
 * and re-runs the query through the Query button. It then passes the grid's DataTable to the same
 * file-operation object the import uses.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Boundary.BRATANIA;
using Control.STK;
using BRATENO.Properties;

namespace Boundary.STK
{
    /// <summary>
    /// 盘点差异查询（PELROREX 版）：通用盘点差异查询（其盘点差异与 ClsPELROREXScanDataControl.GetDiffQueryData
    /// 是同一查询），另可从 Excel 导入账面商品资料（ClsPELROREXFileOPControl.ImportExcel，先清空商品表），
    /// 并把差异结果导出为本版本的 Excel 盘点表（ClsPELROREXFileOPControl.ExportExcel，可带盘点后的实际数量）。
    /// </summary>
    public class frmPELROREXDiffQuery : frmXSLDiffQuery
    {
        /// <summary>
        /// One instance serves the import and every export for the life of the form.
        /// </summary>
        private ClsPELROREXFileOPControl objFileOPControl = new ClsPELROREXFileOPControl();

        public frmPELROREXDiffQuery()
        {
            ToolStripButton tsbtnImportGoods = new ToolStripButton();
            // AddToolItem looks up this name as the resource key, so renaming an item without
            // renaming its resource entries leaves it without a caption.
            tsbtnImportGoods.Name = "tsbtnImportGoods";
            tsbtnImportGoods.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbtnImportGoods.Click += new EventHandler(tsbtnImportGoods_Click);

            ToolStripDropDownButton tsddbExportCheck = new ToolStripDropDownButton();
            tsddbExportCheck.Name = "tsddbExportCheck";
            tsddbExportCheck.DisplayStyle = ToolStripItemDisplayStyle.Text;
            ToolStripMenuItem tsmiExportStock = new ToolStripMenuItem();
            tsmiExportStock.Name = "tsmiExportStock";
            // The bool in Tag becomes the last ExportExcel argument; false and true select the two
            // export variants, which share one click handler.
            tsmiExportStock.Tag = false;
            tsmiExportStock.Click += new EventHandler(tsmiExportCheck_Click);
            ToolStripMenuItem tsmiExportCheckQty = new ToolStripMenuItem();
            tsmiExportCheckQty.Name = "tsmiExportCheckQty";
            tsmiExportCheckQty.Tag = true;
            tsmiExportCheckQty.Click += new EventHandler(tsmiExportCheck_Click);
            tsddbExportCheck.DropDownItems.Add(tsmiExportStock);
            tsddbExportCheck.DropDownItems.Add(tsmiExportCheckQty);

            // Both go right after the general Export button; the last one added comes first.
            AddToolItem(tsddbExportCheck);
            AddToolItem(tsbtnImportGoods);
        }

        /// <summary>
        /// 导入账面商品资料：先清空本地商品表，再导入所选 Excel 文件（第一行为标题）
        /// </summary>
        private void tsbtnImportGoods_Click(object sender, EventArgs e)
        {
            string fileName;
            using (OpenFileDialog ofdImport = new OpenFileDialog())
            {
                ofdImport.Filter = "Excel 文件(*.xls;*.xlsx)|*.xls;*.xlsx";
                if (DialogResult.OK != ofdImport.ShowDialog(this))
                {
                    return;
                }
                fileName = ofdImport.FileName;
            }
            bool isOK;
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // The goods table is cleared before the import runs. An exception from either call
                // skips both message boxes and propagates once the finally block has restored the
                // cursor.
                new ClsDataOPControl().DeleteData(ClsFileFormatControl.FILEGOODS);
                isOK = objFileOPControl.ImportExcel(fileName, true);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            if (isOK)
            {
                ClsFormInfo.ShowInformation(this, CommResource.rsImportSuccess);
            }
            else
            {
                ClsFormInfo.ShowError(this, CommResource.rsImportFail);
            }
        }

        /// <summary>
        /// 按画面条件重新查询差异，导出为本版本的 Excel 盘点表；
        /// 标记为 true 的一项在最前加一列“盘点后的实际数量”
        /// </summary>
        private void tsmiExportCheck_Click(object sender, EventArgs e)
        {
            ToolStrip toolStrip = (ToolStrip)this.Controls["toolStrip1"];
            // PerformClick runs the base query handler synchronously, so the grid holds rows for
            // the current criteria before they are read below.
            toolStrip.Items["tsBtnQuery"].PerformClick();
            DataGridView dgvData = (DataGridView)this.Controls["dgvData"];
            DataTable dtExport = dgvData.DataSource as DataTable;
            // A data source that is null or not a DataTable, and an empty result, all end in the
            // no-data warning.
            if (dtExport == null || dtExport.Rows.Count == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsNoData);
                return;
            }
            string fileName;
            using (SaveFileDialog sfdCheck = new SaveFileDialog())
            {
                sfdCheck.Filter = "Excel 文件(*.xls)|*.xls";
                if (DialogResult.OK != sfdCheck.ShowDialog(this))
                {
                    return;
                }
                fileName = sfdCheck.FileName;
            }
            // The unboxing cast holds only for senders whose Tag is a bool, which both menu items
            // set in the constructor.
            if (!objFileOPControl.ExportExcel(fileName, true, dtExport, (bool)((ToolStripItem)sender).Tag))
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail);
                return;
            }
            ClsFormInfo.ShowInformation(this, CommResource.rsExportSuccess);
        }

        /// <summary>
        /// 在工具栏“导出”按钮后面加入按钮；标题取自本窗体的资源（名称.Text）
        /// </summary>
        private void AddToolItem(ToolStripItem item)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPELROREXDiffQuery));
            resources.ApplyResources(item, item.Name);
            ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
            if (dropDownItem != null)
            {
                foreach (ToolStripItem subItem in dropDownItem.DropDownItems)
                {
                    resources.ApplyResources(subItem, subItem.Name);
                }
            }
            ToolStrip toolStrip = (ToolStrip)this.Controls["toolStrip1"];
            // Each call inserts right after tsbtnExport. Starting from Query(0), Export(1),
            // Exit(2), the drop-down lands at index 2; the import button then takes index 2 and
            // pushes the drop-down to 3. If tsbtnExport is absent, IndexOf gives -1 and the item
            // goes first.
            toolStrip.Items.Insert(toolStrip.Items.IndexOf(toolStrip.Items["tsbtnExport"]) + 1, item);
        }
    }
}
