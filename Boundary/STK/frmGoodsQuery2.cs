/*
 * Looks up goods by barcode, self ID and batch, and shows matching rows in a read-only grid. The
 * query button passes the trimmed text fields to getGoodsData, together with the choice between
 * the local table and the other source. The result is kept in dtData and bound to the grid, and
 * the row count is written to the status strip. Load must run first so the grid is set up.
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
    /// 商品资料查询窗体：按条码、商品编码、批号查询商品资料。
    /// 设置了“保存到业务软件数据库”且不是本地查询时查业务软件数据库（主窗体打开本窗体前已连接），
    /// 否则查本地数据库的商品表。
    /// </summary>
    public partial class frmGoodsQuery2 : Form
    {
        /// <summary>
        /// 窗体处理类
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;
        /// <summary>
        /// 商品资料的数据控制类
        /// </summary>
        private ClsDataOPControl objDataOPControl = new ClsDataOPControl();
        /// <summary>
        /// 最近一次查询的结果
        /// </summary>
        private DataTable dtData;

        public frmGoodsQuery2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 是否查本地商品表：与主窗体打开本窗体前是否连接业务软件数据库的条件相反。
        /// </summary>
        private static bool isLocalGoods()
        {
            // Example: with isInsertSoftwareDB true and isLocalQuery false, this returns false, so
            // the other database is queried; every other combination returns true.
            return !(ClsGlobal.isInsertSoftwareDB && !ClsGlobal.isLocalQuery);
        }

        private void frmGoodsQuery2_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            ClsFormProcess1.SetupDataGridView(dgvData);
            // 只显示设计器里的列，按 DataPropertyName 对应查询结果的字段。
            dgvData.AutoGenerateColumns = false;
        }

        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Empty fields are passed as empty strings; how they filter the rows is left to
                // getGoodsData.
                dtData = objDataOPControl.getGoodsData(isLocalGoods(), txtBarcode.Text.Trim(), txtSelfID.Text.Trim(), txtBatch.Text.Trim());
            }
            catch (Exception ex)
            {
                // On failure the stored result is cleared, and the return skips binding and the
                // count update.
                dtData = null;
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ex);
                return;
            }
            finally
            {
                // The finally block restores the cursor on success and also after the early
                // return.
                Cursor.Current = Cursors.Default;
            }
            dgvData.DataSource = dtData;
            // A null result counts as zero rows, so the status shows 0 and the no-data warning
            // appears.
            int count = (dtData == null) ? 0 : dtData.Rows.Count;
            toolStripStatusLabel1.Text = count.ToString();
            if (count == 0)
            {
                ClsFormInfo.ShowWarning(this, BRATENO.Properties.CommResource.rsNoData);
            }
        }

        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
