/*
 * Adds a drop-down of two Excel export items to the shared edition query form; each re-runs the
 * query and saves the result as an .xls file through ClsS7433ToolFileOPControl.ExportExcel. Both
 * items share one handler and differ only in their bool Tag, which becomes the exportType
 * argument.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Control.STK;

namespace Boundary.STK
{
    /// <summary>
    /// 数据查询（S7433TOOL 版）：通用数据查询，另可把查询结果导出为本版本的 Excel 表
    /// （ClsS7433ToolFileOPControl.ExportExcel），可选带操作类型列。
    /// </summary>
    public class frmS7433ToolQuery : frmEditionQuery
    {
        public frmS7433ToolQuery()
        {
            ToolStripDropDownButton tsddbExportExcel = new ToolStripDropDownButton();
            tsddbExportExcel.Name = "tsddbExportExcel";
            tsddbExportExcel.DisplayStyle = ToolStripItemDisplayStyle.Text;
            ToolStripMenuItem tsmiExportExcel = new ToolStripMenuItem();
            tsmiExportExcel.Name = "tsmiExportExcel";
            // False exports without the operation-type column and true with it; the handler reads
            // this value back from the sender.
            tsmiExportExcel.Tag = false;
            tsmiExportExcel.Click += new EventHandler(tsmiExportExcel_Click);
            ToolStripMenuItem tsmiExportExcelType = new ToolStripMenuItem();
            tsmiExportExcelType.Name = "tsmiExportExcelType";
            tsmiExportExcelType.Tag = true;
            tsmiExportExcelType.Click += new EventHandler(tsmiExportExcel_Click);
            tsddbExportExcel.DropDownItems.Add(tsmiExportExcel);
            tsddbExportExcel.DropDownItems.Add(tsmiExportExcelType);
            AddToolItem(tsddbExportExcel);
        }

        private void tsmiExportExcel_Click(object sender, EventArgs e)
        {
            DataTable dtExport = RequeryData();
            if (dtExport == null)
            {
                return;
            }
            string fileName = AskExportFileName("Excel 文件(*.xls)|*.xls");
            // An empty file name ends the export without writing anything.
            if (fileName.Length == 0)
            {
                return;
            }
            // The tag says whether the operation type (SubType) goes in front as the first column.
            bool exportType = (bool)((ToolStripItem)sender).Tag;
            // A new control object is made for each export, so no state carries over between
            // clicks here.
            ClsS7433ToolFileOPControl objFileOPControl = new ClsS7433ToolFileOPControl();
            ShowExportResult(objFileOPControl.ExportExcel(fileName, ExportHasTitle, dtExport, exportType));
        }
    }
}
