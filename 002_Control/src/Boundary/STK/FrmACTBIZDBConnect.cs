using System;
using System.Windows.Forms;
using Boundary.BRATANIA;
using BRATENO.Properties;

namespace Boundary.STK
{
    /// <summary>
    /// 业务数据库连接设置窗口（参数设置窗口 FrmACTParameterSample、FrmPRIRAZOParameterSample 的[数据库连接]）：设置业务系统数据库（SQL Server）的服务器、数据库、用户名和密码。
    /// 连接串加密保存在配置文件 appSettings 的 "connectionstring" 中（ClsParameterControl.SaveConnection），
    /// 调用方在窗口返回 OK 后按保存的连接串建立连接。
    /// </summary>
    public partial class FrmACTBIZDBConnect : Form
    {
        private ClsFormProcess2 pClsFormProcess;

        /// <summary>
        /// 加载已保存的连接串时不由各项重新生成连接串
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// 构造方法
        /// </summary>
        public FrmACTBIZDBConnect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 连接串的种类随数据库类型：ClsGlobal.DBType 为 "ODBC" 时为 ODBC 连接串，否则为 OLE DB 连接串（ClsDataConnect 按同一设置建立连接）
        /// </summary>
        private bool isOdbc
        {
            get { return string.Equals(DBAccess.EAI.ClsGlobal.DBType, DBAccess.EAI.ClsDataConnect.DBTYPEODBC); }
        }

        /// <summary>
        /// 当窗体加载时被执行的方法：显示已保存的连接串和其中的服务器、数据库、用户名、密码
        /// </summary>
        private void FrmACTBIZDBConnect_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            isLoading = true;
            try
            {
                string connection = DBAccess.EAI.ClsDataConnect.GetConnection();
                string[] items = ClsDBConnectSetting.GetItems(connection);
                txtServer.Text = items[0];
                txtDatabase.Text = items[1];
                txtUser.Text = items[2];
                txtPassword.Text = items[3];
                txtConnectionString.Text = connection;
            }
            finally
            {
                isLoading = false;
            }
        }

        /// <summary>
        /// 服务器、数据库、用户名、密码更改时重新生成连接串（连接串中的其他项保持不变）
        /// </summary>
        private void txtItem_TextChanged(object sender, EventArgs e)
        {
            if (isLoading)
            {
                return;
            }
            txtConnectionString.Text = ClsDBConnectSetting.SetItems(txtConnectionString.Text, isOdbc,
                txtServer.Text.Trim(), txtDatabase.Text.Trim(), txtUser.Text.Trim(), txtPassword.Text);
        }

        /// <summary>
        /// 当单击[测试连接]时被执行的方法
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            string connection = txtConnectionString.Text.Trim();
            if (connection.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtServer.Focus();
                return;
            }

            string message;
            bool connected;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                connected = ClsDBConnectSetting.TestConnection(connection, isOdbc, out message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            if (connected)
            {
                ClsFormInfo.ShowInformation(this, Resources.rsConnectDBSuccess);
            }
            else
            {
                ClsFormInfo.ShowError(this, Resources.rsConnectDBFail + Environment.NewLine + message);
            }
        }

        /// <summary>
        /// 当单击[确定]时被执行的方法：保存连接串并以 OK 关闭窗口
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string connection = txtConnectionString.Text.Trim();
            if (connection.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtServer.Focus();
                return;
            }

            // On a failed save the dialog stays open and returns nothing to the caller.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Control.STK.ClsParameterControl.SaveConnection(connection);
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
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 当单击[取消]时被执行的方法
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult Cancel, so closing returns Cancel.
            this.Close();
        }
    }
}
