/*
 * Adds a check-sheet export to the general data query. The button handler re-reads the result on
 * screen, asks for a file name, and then reads the whole difference between the asset list and the
 * check scans. It adds a signed difference to each row and passes both tables to this edition's
 * Excel writer.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Control.STK;

namespace Boundary.STK
{
    /// <summary>
    /// 数据查询（BAIDU 版）：通用数据查询，另可把盘点结果导出为本版本的 Excel 盘点表
    /// （ClsBaiDuFileOPControl.ExportExcel）：实盘表是查询结果，盘盈表和盘亏表来自
    /// 资产清单与盘点扫描的差异（ClsDataOPControl.GetDiffQueryData）。
    /// </summary>
    public class frmBaiduQuery : frmEditionQuery
    {
        /// <summary>
        /// 差异数量列：盘点数量减账面数量，正数为盘盈，负数为盘亏
        /// </summary>
        private const string DIFFFIELD = "Diffqty";

        public frmBaiduQuery()
        {
            ToolStripButton tsbtnExportCheck = new ToolStripButton();
            tsbtnExportCheck.Name = "tsbtnExportCheck";
            tsbtnExportCheck.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbtnExportCheck.Click += new EventHandler(tsbtnExportCheck_Click);
            // The button is added to the tool strip from code and is wired to the export handler.
            AddToolItem(tsbtnExportCheck);
        }

        private void tsbtnExportCheck_Click(object sender, EventArgs e)
        {
            // A null result stops the export before any file dialog is shown.
            DataTable dtExport = RequeryData();
            if (dtExport == null)
            {
                return;
            }
            string fileName = AskExportFileName("Excel 文件(*.xls)|*.xls");
            // An empty file name stops the export without writing anything.
            if (fileName.Length == 0)
            {
                return;
            }
            ClsDataOPControl objDataOPControl = new ClsDataOPControl();
            // Every filter is "*" and the last argument is false, so the difference covers
            // everything, not the filters on screen.
            DataTable dtDiff = objDataOPControl.GetDiffQueryData("*", "*", "*", "*", "*", "*", "*", false);
            // The column must exist before the loop assigns it.
            dtDiff.Columns.Add(DIFFFIELD, typeof(double));
            foreach (DataRow dr in dtDiff.Rows)
            {
                // For example, checkqty 3 and stockqty 5 give -2, a loss; an asset never scanned
                // has no checkqty and counts as 0.
                dr[DIFFFIELD] = getNumber(dr["checkqty"]) - getNumber(dr["stockqty"]);
            }
            ClsBaiDuFileOPControl objFileOPControl = new ClsBaiDuFileOPControl();
            ShowExportResult(objFileOPControl.ExportExcel(fileName, ExportHasTitle, dtExport, dtDiff));
        }

        /// <summary>
        /// 数量转为数值，空值（没有扫描到的资产没有盘点数量）为 0
        /// </summary>
        private static double getNumber(object value)
        {
            double dValue;
            // Null, DBNull and text that does not parse all give 0; the short-circuit keeps
            // ToString from being called on null.
            if (value == null || value == DBNull.Value || !double.TryParse(value.ToString(), out dValue))
            {
                return 0;
            }
            return dValue;
        }
    }
}
