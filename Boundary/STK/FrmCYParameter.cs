using System;
using System.Windows.Forms;
using Boundary.BRATANIA;
using BRATENO.Properties;
using Control.STK;

namespace Boundary.STK
{
    /// <summary>
    /// 参数设置窗口（FrmCYMain 的[系统设置]打开）：本地备份、下载前选择数据、条码末尾数量位数、
    /// 上传数据的导出格式（ClsCYFileOPControl：自编码/条码/单据+自编码+条码，各加数量）与统计方式（明细/汇总）、
    /// 下载文件和上传文件的目录，以及数据库连接（FrmCYDBConnect）。
    /// 保存时写入参数文件并刷新全局参数，以 OK 关闭；调用方随后按保存的连接串显示连接状态。
    /// </summary>
    public partial class FrmCYParameter : Form
    {
        private ClsFormProcess2 pClsFormProcess;

        /// <summary>
        /// 构造方法
        /// </summary>
        public FrmCYParameter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获得窗体处理对象
        /// </summary>
        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            return pClsFormProcess;
        }

        /// <summary>
        /// 当窗体加载时被执行的方法
        /// </summary>
        private void FrmCYParameter_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            button1_Click(null, null);
        }

        /// <summary>
        /// 当单击[恢复初始设置]时被执行的方法：重新读取参数文件并显示
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ClsParameterControl.initValues();

            ckbisLocalBackup.Checked = ClsParameterControl.isLocalBackup;
            ckbSelectDataSetting.Checked = ClsParameterControl.defaultSelectDataSetting;
            // A stored number outside the list shows no selection.
            cmbdefaultNumber.SelectedIndex = ClsParameterControl.defaultNumber >= 0 && ClsParameterControl.defaultNumber < cmbdefaultNumber.Items.Count
                ? ClsParameterControl.defaultNumber : -1;

            // ClsCYFileOPControl writes nothing when both flags are set, so that state shows as
            // the plain self-ID layout and is saved as such.
            if (ClsParameterControl.isBarcodenum && !ClsParameterControl.isSelfIDBarnum)
            {
                rdbBarcodeNum.Checked = true;
            }
            else if (!ClsParameterControl.isBarcodenum && ClsParameterControl.isSelfIDBarnum)
            {
                rdbBillSelfIDBarcodeNum.Checked = true;
            }
            else
            {
                rdbSelfIDNum.Checked = true;
            }

            // 0 exports every scan as it is; any other value exports the totals.
            if (ClsParameterControl.defaultStatisticalType == 0)
            {
                rdbDetail.Checked = true;
            }
            else
            {
                rdbSum.Checked = true;
            }

            txtssFileSendDir.Text = ClsParameterControl.ssFileSendDir;
            txtssFileSaveDir.Text = ClsParameterControl.ssFileSaveDir;
        }

        /// <summary>
        /// 当单击[保存]时被执行的方法
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            string sendDir = txtssFileSendDir.Text.Trim();
            string saveDir = txtssFileSaveDir.Text.Trim();

            ClsParameterControl.Freshvalues();
            ClsParameterControl.isLocalBackup = ckbisLocalBackup.Checked;
            ClsParameterControl.defaultSelectDataSetting = ckbSelectDataSetting.Checked;
            ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex < 0 ? 0 : cmbdefaultNumber.SelectedIndex;
            ClsParameterControl.isBarcodenum = rdbBarcodeNum.Checked;
            ClsParameterControl.isSelfIDBarnum = rdbBillSelfIDBarcodeNum.Checked;
            ClsParameterControl.defaultStatisticalType = rdbDetail.Checked ? 0 : 1;

            // An emptied directory goes back to xmlConfigPath\<software>, as the other parameter
            // dialogs set it.
            ClsParameterControl.ssFileSendDir = sendDir.Length > 0 ? sendDir
                : DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
            ClsParameterControl.ssFileSaveDir = saveDir.Length > 0 ? saveDir
                : DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;

            // On a failed save the dialog stays open, DialogResult is not set and the global
            // values are not refreshed.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ClsParameterControl.Savevalues();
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
            ClsParameterControl.FreshGlobalValues();
            // Setting DialogResult closes the modal form once this handler returns.
            this.DialogResult = DialogResult.OK;
            ClsFormInfo.ShowEditSuccess(this);
        }

        /// <summary>
        /// 当单击[关闭]时被执行的方法
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 当单击[数据库连接]时被执行的方法：已有连接串时先确认，然后打开数据库连接设置窗口。
        /// 保存了新的连接串后，原有的连接不再使用（FrmCYMain 下次下载时按新连接串连接）。
        /// </summary>
        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            string connection = DBAccess.EAI.ClsDataConnect.GetConnection();
            if (connection != null && connection.Trim().Length > 0
                && ClsFormInfo.ShowConfirm(this, CommResource.rsConnected) != DialogResult.OK)
            {
                return;
            }
            FrmCYDBConnect frmDBConnect = new FrmCYDBConnect();
            if (frmDBConnect.ShowDialog() == DialogResult.OK)
            {
                DBAccess.EAI.ClsGlobal.objDataConnect = null;
            }
        }

        /// <summary>
        /// 当单击下载文件目录的[...]时被执行的方法
        /// </summary>
        private void btnSendDir_Click(object sender, EventArgs e)
        {
            SelectFolder(txtssFileSendDir);
        }

        /// <summary>
        /// 当单击上传文件目录的[...]时被执行的方法
        /// </summary>
        private void btnSaveDir_Click(object sender, EventArgs e)
        {
            SelectFolder(txtssFileSaveDir);
        }

        /// <summary>
        /// 选择目录，选定后写入文本框
        /// </summary>
        private void SelectFolder(TextBox textBox)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = textBox.Text.Trim();
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBox.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
