/*
 * Extends the general data query with two text exports and a separate scan table in the business
 * database. The constructor builds a drop-down with two text layouts, plus buttons that save and
 * clear the scan table. All of these re-read the result through RequeryData, and the exports ask
 * for a file through AskExportFileName. OnLoad then hides the general Save to DB button and shows
 * the scan-table buttons only when a business database is used. Saving and clearing both make sure
 * the shared connection object exists before the scan table is touched.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Boundary.BRATANIA;
using Control.STK;
using DBAccess.EAI;
using BRATENO.Properties;

namespace Boundary.STK
{
    /// <summary>
    /// 数据查询（HAOSHUNC 版）：通用数据查询，另可把查询结果导出为本版本的文本
    /// （ClsCYTATROFileOPControl），并保存到业务数据库的扫描表 tblscaninfo
    /// （ClsCYTATROScanDataControl.insertDB / DeleteDB），代替通用的保存到数据库。
    /// </summary>
    public class frmCYTATROQuery : frmEditionQuery
    {
        /// <summary>
        /// Kept as fields so OnLoad can set their visibility after construction.
        /// </summary>
        private ToolStripButton tsbtnSaveScanDB;
        private ToolStripButton tsbtnDelScanDB;

        public frmCYTATROQuery()
        {
            // A drop-down holding the two text layouts as menu items.
            ToolStripDropDownButton tsddbExportText = new ToolStripDropDownButton();
            tsddbExportText.Name = "tsddbExportText";
            tsddbExportText.DisplayStyle = ToolStripItemDisplayStyle.Text;
            ToolStripMenuItem tsmiExportBill = new ToolStripMenuItem();
            tsmiExportBill.Name = "tsmiExportBill";
            tsmiExportBill.Click += new EventHandler(tsmiExportBill_Click);
            ToolStripMenuItem tsmiExportName = new ToolStripMenuItem();
            tsmiExportName.Name = "tsmiExportName";
            tsmiExportName.Click += new EventHandler(tsmiExportName_Click);
            tsddbExportText.DropDownItems.Add(tsmiExportBill);
            tsddbExportText.DropDownItems.Add(tsmiExportName);

            tsbtnSaveScanDB = new ToolStripButton();
            tsbtnSaveScanDB.Name = "tsbtnSaveScanDB";
            tsbtnSaveScanDB.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbtnSaveScanDB.Click += new EventHandler(tsbtnSaveScanDB_Click);
            tsbtnDelScanDB = new ToolStripButton();
            tsbtnDelScanDB.Name = "tsbtnDelScanDB";
            tsbtnDelScanDB.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbtnDelScanDB.Click += new EventHandler(tsbtnDelScanDB_Click);

            // Each is inserted right after Export, so the last one added comes first.
            AddToolItem(tsbtnDelScanDB);
            AddToolItem(tsbtnSaveScanDB);
            AddToolItem(tsddbExportText);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, so the visibility set below comes after anything it sets.
            base.OnLoad(e);
            // This edition saves to its own scan table instead of the general Save to DB; both
            // buttons appear only when a business database is used.
            GetToolItem("tsBtnSaveDB").Visible = false;
            // Both buttons follow the same setting, so they are always shown or hidden together.
            tsbtnSaveScanDB.Visible = ClsGlobal.isInsertSoftwareDB;
            tsbtnDelScanDB.Visible = ClsGlobal.isInsertSoftwareDB;
        }

        /// <summary>
        /// 单据文本：单号、编码、条码、扫描时间
        /// </summary>
        private void tsmiExportBill_Click(object sender, EventArgs e)
        {
            ExportText(false);
        }

        /// <summary>
        /// 品名文本：编码、品名、扫描时间
        /// </summary>
        private void tsmiExportName_Click(object sender, EventArgs e)
        {
            ExportText(true);
        }

        private void ExportText(bool isNameText)
        {
            DataTable dtExport = RequeryData();
            if (dtExport == null)
            {
                return;
            }
            // The writer is chosen by the menu item, not by the extension picked in this filter.
            string fileName = AskExportFileName("文本文件(*.txt)|*.txt|CSV 文件(*.csv)|*.csv|所有文件(*.*)|*.*");
            if (fileName.Length == 0)
            {
                return;
            }
            ClsCYTATROFileOPControl objFileOPControl = new ClsCYTATROFileOPControl();
            bool isOK;
            try
            {
                // True writes the name layout with ExportText3; false writes the bill layout with
                // ExportText.
                isOK = isNameText ? objFileOPControl.ExportText3(fileName, dtExport) : objFileOPControl.ExportText(fileName, dtExport);
            }
            catch (Exception ex)
            {
                // The writer throws when the file cannot be created.
                ClsFormInfo.LogError(ex);
                // The error is logged and reported as an ordinary export failure, so the handler
                // does not throw.
                isOK = false;
            }
            ShowExportResult(isOK);
        }

        /// <summary>
        /// 把查询结果逐行写入业务数据库的扫描表；失败的行数显示在提示中
        /// </summary>
        private void tsbtnSaveScanDB_Click(object sender, EventArgs e)
        {
            // The user confirms before anything is re-read or written.
            if (DialogResult.OK != ClsFormInfo.ShowConfirm(this, Resources.rsisSaveSoftwareDB))
            {
                return;
            }
            DataTable dtSave = RequeryData();
            if (dtSave == null)
            {
                return;
            }
            // Here openconnect only creates the shared connection object if it is missing; it does
            // not call OpenConnection.
            openconnect();
            ClsCYTATROScanDataControl objScanControl = new ClsCYTATROScanDataControl();
            int failCount = 0;
            foreach (DataRow dr in dtSave.Rows)
            {
                // A nonzero return counts as a failed row and the loop goes on; for example, 10
                // rows with 2 failures save 8 and report 2.
                if (objScanControl.insertDB(dr) != 0)
                {
                    failCount++;
                }
            }
            if (failCount > 0)
            {
                // The failure count is appended to the message.
                ClsFormInfo.ShowError(this, CommResource.rsSaveDBFail + " " + failCount.ToString());
                return;
            }
            ClsFormInfo.ShowInformation(this, CommResource.rsSaveDBSuccess);
        }

        /// <summary>
        /// 清空业务数据库的扫描表
        /// </summary>
        private void tsbtnDelScanDB_Click(object sender, EventArgs e)
        {
            // Clearing the table needs the user's confirmation first.
            if (DialogResult.OK != ClsFormInfo.ShowConfirm(this, Resources.rsDeleteAll))
            {
                return;
            }
            openconnect();
            ClsCYTATROScanDataControl objScanControl = new ClsCYTATROScanDataControl();
            // A nonzero return from DeleteDB is treated as failure.
            if (objScanControl.DeleteDB() != 0)
            {
                ClsFormInfo.ShowError(this, CommResource.rsDeleteFailLog);
                return;
            }
            ClsFormInfo.ShowDeleteSuccess(this);
        }

        private void openconnect()
        {
            if (ClsGlobal.objDataConnect == null)
            {
                // Built from the connection string named by ClsDataConnect.CONNECTIONSTRINGNAME
                // and kept in ClsGlobal for later reuse.
                ClsGlobal.objDataConnect = new ClsDataConnect(ClsDataConnect.CONNECTIONSTRINGNAME);
            }
        }
    }
}
