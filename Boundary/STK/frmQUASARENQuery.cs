/*
 * Adds a drop-down with four items to the shared edition query form; each item re-runs the query
 * and writes the result to a text file in one of four layouts. All four items share one click
 * handler, which tells them apart by the int stored in Tag. The handler passes the form's title
 * and separator export settings to the matching ClsQUASARENFileOPControl.ExportText method.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Control.STK;

namespace Boundary.STK
{
    /// <summary>
    /// 数据查询（QUASAREN 版）：通用数据查询，另可把查询结果导出为本版本的四种定宽文本
    /// （ClsQUASARENFileOPControl.ExportText1-4），分隔符和标题行按导出设置。
    /// </summary>
    public class frmQUASARENQuery : frmEditionQuery
    {
        public frmQUASARENQuery()
        {
            ToolStripDropDownButton tsddbExportText = new ToolStripDropDownButton();
            tsddbExportText.Name = "tsddbExportText";
            tsddbExportText.DisplayStyle = ToolStripItemDisplayStyle.Text;
            for (int i = 1; i <= 4; i++)
            {
                ToolStripMenuItem tsmiExportText = new ToolStripMenuItem();
                tsmiExportText.Name = "tsmiExportText" + i;
                // Tag holds 1 to 4, matching both the name suffix and the switch cases in the
                // handler.
                tsmiExportText.Tag = i;
                tsmiExportText.Click += new EventHandler(tsmiExportText_Click);
                tsddbExportText.DropDownItems.Add(tsmiExportText);
            }
            AddToolItem(tsddbExportText);
        }

        /// <summary>
        /// 1 商品文本（编码、条码、价格）；2 单据文本（Counter、条码、数量、日期、价格）；
        /// 3 单据文本（CardID、条码、数量、日期）；4 价格数量文本（条码、价格、数量）
        /// </summary>
        private void tsmiExportText_Click(object sender, EventArgs e)
        {
            DataTable dtExport = RequeryData();
            // A null table ends the export before any file name is asked for.
            if (dtExport == null)
            {
                return;
            }
            string fileName = AskExportFileName("文本文件(*.txt)|*.txt|所有文件(*.*)|*.*");
            if (fileName.Length == 0)
            {
                return;
            }
            bool hasTitle = ExportHasTitle;
            string separator = ExportSeparator;
            // Stays false for a Tag outside 1 to 4, so such an item reports failure.
            bool isOK = false;
            switch ((int)((ToolStripItem)sender).Tag)
            {
                case 1:
                    isOK = ClsQUASARENFileOPControl.ExportText1(hasTitle, fileName, dtExport, separator);
                    break;
                case 2:
                    isOK = ClsQUASARENFileOPControl.ExportText2(hasTitle, fileName, dtExport, separator);
                    break;
                case 3:
                    isOK = ClsQUASARENFileOPControl.ExportText3(hasTitle, fileName, dtExport, separator);
                    break;
                case 4:
                    isOK = ClsQUASARENFileOPControl.ExportText4(hasTitle, fileName, dtExport, separator);
                    break;
            }
            ShowExportResult(isOK);
        }
    }
}
