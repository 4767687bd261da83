/*
 * Lets the user edit, test and save the business database connection string. On load the form
 * shows ClsGlobal.DBType and the stored string from ClsDataConnect.GetConnection. Test tries one
 * connection with the typed text, using OdbcConnection when the type is ClsDataConnect.DBTYPEODBC
 * and ClsDataConnect otherwise; nothing is saved by testing. OK saves through
 * ClsParameterControl.SaveConnection and sets DialogResult.OK only after that succeeds. Both
 * buttons first reject input that is empty after trimming.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;
using DBAccess.EAI;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 数据库连接设置
    /// 编辑业务软件数据库的连接串：确定时经 ClsParameterControl.SaveConnection 加密写入配置文件
    /// appSettings 的 "connectionstring"，之后 ClsDataConnect/ClsODBCDataConnect 的无参构造按它连接。
    /// ClsGlobal.DBType 为 "ODBC" 时是 ODBC 连接串（例如 "Driver=SQLite3;Database=/路径/文件.db3"
    /// 或 "DSN=名称;UID=用户;PWD=密码"），否则是 OLE DB 连接串。
    /// </summary>
    public partial class FrmDBConnect : Form
    {
        private ClsFormProcess2 pClsFormProcess = null;

        public FrmDBConnect()
        {
            InitializeComponent();
        }

        private void FrmDBConnect_Load(object sender, EventArgs e)
        {
            if (null == pClsFormProcess)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            lblDBTypeValue.Text = ClsGlobal.DBType;
            txtConnection.Text = ClsDataConnect.GetConnection();
        }

        /// <summary>
        /// 测试连接：按当前输入的连接串打开一次连接
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            // Trimming makes whitespace-only input count as empty, and the trimmed text is what
            // gets tested.
            string connection = txtConnection.Text.Trim();
            if (connection.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtConnection.Focus();
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // string.Equals is an exact, case-sensitive match, so any other value, including
                // null, takes the OLE DB branch.
                if (string.Equals(ClsGlobal.DBType, ClsDataConnect.DBTYPEODBC))
                {
                    // The using block closes the connection right after Open, so the test only
                    // proves it can open; a failure throws into the catch below.
                    using (OdbcConnection odbcConnection = new OdbcConnection(connection))
                    {
                        odbcConnection.Open();
                    }
                }
                else
                {
                    // OLE DB 连接经 ClsDataConnect 建立（Mono 下它不建立 OLE DB 对象，连接失败）。
                    ClsDataConnect dataConnect = new ClsDataConnect(connection);
                    // A failed ClsDataConnect reports through opstate rather than an exception;
                    // the return still runs the finally that resets the cursor.
                    if (!dataConnect.opstate)
                    {
                        ClsFormInfo.ShowError(this, Resources.rsConnectDBFail);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, Resources.rsConnectDBFail, ex);
                return;
            }
            finally
            {
                // Restores the cursor on every exit, including the early returns inside try and
                // catch.
                Cursor.Current = Cursors.Default;
            }
            // Reached only when neither branch returned, meaning the connection opened.
            ClsFormInfo.ShowInformation(this, Resources.rsConnectDBSuccess);
        }

        /// <summary>
        /// 确定：加密保存连接串后关闭
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string connection = txtConnection.Text.Trim();
            if (connection.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtConnection.Focus();
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ClsParameterControl.SaveConnection(connection);
            }
            catch (Exception ex)
            {
                // On failure the method returns before DialogResult is set, so the dialog stays
                // open with the text intact.
                ClsFormInfo.ShowSaveFail(this, ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult, so a modal caller gets Cancel and nothing is
            // saved.
            this.Close();
        }
    }
}
