/*
 * Queries stocktake scan records by code and name, imports the goods and barcode-mapping text
 * files into the local tables, exports the current result as text and deletes matching records.
 * Every database call goes through the one ClsHYDataControl instance. The handlers reach data,
 * files and default names only through the protected virtual members at the end. Query, export and
 * delete all take their filters from txtBarcode, txtName and ckbAccurate. Each query first writes
 * codes into scan records that lack them, so even a plain query changes the local tables.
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
    /// 数据查询（BJHY 版）：按编码和名称查询盘点数据（按编码、条码、批号汇总），
    /// 导入商品文件 pdstyle.txt 和条码对照文件 pdupc.txt，导出定长文本 pdposin.txt，按条件删除。
    /// frmMain1 opens it for the BJHY edition; frmCCDTHYQuery is the same screen for CCDTHY.
    /// </summary>
    public partial class frmHYQuery : Form
    {
        #region 窗体变量声明
        /// <summary>
        /// Shared by every handler and hook below; as a field initializer it is created before the
        /// constructor calls InitializeComponent.
        /// </summary>
        private ClsHYDataControl objControl = new ClsHYDataControl();
        /// <summary>
        /// Built lazily in Load; the null check keeps a repeated Load from creating a second one.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;
        /// <summary>
        /// 最近一次查询的结果
        /// </summary>
        private DataTable dtData;
        #endregion

        #region 构造函数
        public frmHYQuery()
        {
            InitializeComponent();
        }
        #endregion

        #region 控件事件
        private void frmHYQuery_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            ClsFormProcess1.SetupDataGridView(dgvData);
            // With generation off, only the designer's columns appear, so their data property
            // names must match the column names the query returns.
            dgvData.AutoGenerateColumns = false;
        }

        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                getQueryData();
                if (dtData != null)
                {
                    dgvData.DataSource = dtData;
                    // The count is the number of result rows; when the query yields null, the grid
                    // and the count keep their previous values.
                    toolStripStatusLabel2.Text = dtData.Rows.Count.ToString();
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// 导入商品文件：先清空本地商品表，再导入
        /// </summary>
        private void tsbtnImportGoods_Click(object sender, EventArgs e)
        {
            ofdImport.FileName = GoodsFileName;
            if (DialogResult.OK != ofdImport.ShowDialog())
            {
                return;
            }
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            bool isOK;
            try
            {
                // The goods table is cleared before the file is read, and inside the try, so the
                // wait cursor is reset even if either call throws; an exception then skips the
                // result message.
                objControl.DeleteGoods();
                isOK = ImportGoods(ofdImport.FileName);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            ShowImportResult(isOK);
        }

        /// <summary>
        /// 导入条码对照文件：按对照增加商品记录（不清空商品表）
        /// </summary>
        private void tsbtnImportBarcode_Click(object sender, EventArgs e)
        {
            ofdImport.FileName = BarcodeFileName;
            if (DialogResult.OK != ofdImport.ShowDialog())
            {
                return;
            }
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // isOK needs no initial value: if the import throws, control never reaches
            // ShowImportResult.
            bool isOK;
            try
            {
                isOK = ImportBarcodes(ofdImport.FileName);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            ShowImportResult(isOK);
        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
            // The export re-reads the rows with the filters on screen.
            getQueryData();
            // Checked after the fresh query, so an empty result stops before any save dialog
            // opens.
            if (dtData == null || dtData.Rows.Count == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsNoData);
                return;
            }
            sfdExport.FileName = ExportFileName;
            if (DialogResult.OK != sfdExport.ShowDialog())
            {
                return;
            }
            // A false result becomes an error message; exceptions from ExportText are not caught
            // here.
            if (!ExportText(sfdExport.FileName, dtData))
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail);
                return;
            }
            ClsFormInfo.ShowInformation(this, CommResource.rsExportSuccess);
        }

        private void tsbtnDelete_Click(object sender, EventArgs e)
        {
            DialogResult rsRE = ClsFormInfo.ShowConfirm(this, Resources.rsDeleteQueryData);
            if (rsRE != DialogResult.OK)
            {
                return;
            }
            // Failure is reported only when DeleteData throws, and the message is built from that
            // exception.
            try
            {
                // Every scanned record matching the filters on screen is deleted.
                DeleteData(txtBarcode.Text.Trim(), txtName.Text.Trim(), ckbAccurate.Checked);
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowDeleteFail(this, ex);
                return;
            }
            // Re-running the query handler refreshes the grid and row count before success is
            // shown; null arguments are harmless because the handler never reads them.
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
        /// 按界面上的条件查询：先用商品表补全还没有对照的扫描记录
        /// </summary>
        private void getQueryData()
        {
            // Running the fill-in first means the query sees every scan record with its code
            // already set.
            updateNullScanData();
            dtData = QueryData(txtBarcode.Text.Trim(), txtName.Text.Trim(), ckbAccurate.Checked);
        }

        /// <summary>
        /// 补全扫描记录的编码、名称和库存数量：条码在商品表中有记录的取商品资料，
        /// 没有的以条码作编码（与通用查询相同）
        /// </summary>
        private void updateNullScanData()
        {
            // One goods lookup and one update per returned barcode, so the cost grows with the
            // number of unmatched records; an empty table does nothing.
            DataTable dtNull = objControl.GetNullScanInfoData();
            foreach (DataRow dr in dtNull.Rows)
            {
                string barcode = dr["cBarcode"].ToString();
                DataTable dtGoods = objControl.getGoodsinfoData(barcode);
                if (dtGoods.Rows.Count > 0)
                {
                    double stockqty;
                    // famount is parsed from text: "12.5" gives 12.5, while an empty or
                    // non-numeric value becomes 0 instead of aborting the fill-in.
                    if (!double.TryParse(dtGoods.Rows[0]["famount"].ToString(), out stockqty))
                    {
                        stockqty = 0;
                    }
                    // Only the first goods row is used when several match the barcode.
                    objControl.UpdateNullScanInfo(barcode, dtGoods.Rows[0]["cgoodsID"].ToString(),
                        dtGoods.Rows[0]["cgoodsname"].ToString(), stockqty);
                }
                else
                {
                    // Example: an unknown barcode 6901234 gets code 6901234, an empty name and
                    // stock quantity 0.
                    objControl.UpdateNullScanInfo(barcode, barcode, string.Empty, 0);
                }
            }
        }

        private void ShowImportResult(bool isOK)
        {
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
        /// 查询盘点数据；编码、名称为空或 "*" 表示不限
        /// </summary>
        protected virtual DataTable QueryData(string strBarcode, string strName, bool isAccurate)
        {
            // A derived form can override these hooks to use other tables or formats while keeping
            // the screen logic above.
            return objControl.GetQueryData(strBarcode, strName, isAccurate);
        }

        /// <summary>
        /// 按条件删除扫描记录
        /// </summary>
        protected virtual bool DeleteData(string strBarcode, string strName, bool isAccurate)
        {
            return objControl.DeleteQueryData(strBarcode, strName, isAccurate);
        }

        /// <summary>
        /// 导入商品文件（商品表已清空）
        /// </summary>
        protected virtual bool ImportGoods(string filename)
        {
            return objControl.ImportTextpdstyle(filename);
        }

        /// <summary>
        /// 导入条码对照文件
        /// </summary>
        protected virtual bool ImportBarcodes(string filename)
        {
            return objControl.ImportTextpdupc(filename);
        }

        /// <summary>
        /// 导出盘点结果文本
        /// </summary>
        protected virtual bool ExportText(string filename, DataTable dtExport)
        {
            // A new file-operation object is made for each export and given the table the check
            // above found non-empty.
            ClsHYFileOPControl objFileOPControl = new ClsHYFileOPControl();
            return objFileOPControl.ExportText(filename, dtExport);
        }

        /// <summary>
        /// 商品文件的默认文件名
        /// </summary>
        protected virtual string GoodsFileName
        {
            // These defaults are written into the dialogs before each ShowDialog, so the user can
            // still choose another path.
            get { return ClsHYDataControl.FILEPDSTYLE; }
        }

        /// <summary>
        /// 条码对照文件的默认文件名
        /// </summary>
        protected virtual string BarcodeFileName
        {
            get { return ClsHYDataControl.FILEPDUPC; }
        }

        /// <summary>
        /// 导出文件的默认文件名
        /// </summary>
        protected virtual string ExportFileName
        {
            get { return ClsHYDataControl.FILEPDPOSIN; }
        }
        #endregion
    }
}
