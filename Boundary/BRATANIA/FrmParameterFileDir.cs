/*
 * Edits the two directories used when data is exchanged as text files, reading them through
 * ClsParameterControl and writing them back to the parameter file. Loading the form and pressing
 * restore take the same path, so the boxes always show the stored values. Saving checks each
 * directory and creates it if missing, writes both values, and only after that copies them into
 * ClsGlobal.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;
using DBAccess.EAI;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 文件目录设置
    /// 以文本文件与业务软件交换数据的版本用它代替文件格式设置：下载文件目录（ssFileSendDir，下载到盘点机的
    /// 文件和业务软件提供的商品文件所在的目录）和数据保存目录（ssFileSaveDir，导出文件的目录）。
    /// 保存到参数文件，并立即用于 ClsGlobal 中的同名参数。
    /// </summary>
    public partial class FrmParameterFileDir : Form
    {
        private ClsFormProcess2 pClsFormProcess = null;

        public FrmParameterFileDir()
        {
            InitializeComponent();
        }

        private void FrmParameterFileDir_Load(object sender, EventArgs e)
        {
            // Created only once per form instance, so running Load again adds no second
            // ClsFormProcess2.
            if (null == pClsFormProcess)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            // Reuses the restore handler, which ignores its arguments, to fill both boxes from the
            // parameter file.
            button1_Click(null, null);
        }

        /// <summary>
        /// 恢复：重新读取参数文件中保存的目录
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Rereads the stored values first, so restoring discards any unsaved edits in the
            // boxes.
            ClsParameterControl.Freshvalues();
            txtFileSendDir.Text = ClsParameterControl.ssFileSendDir;
            txtFileSaveDir.Text = ClsParameterControl.ssFileSaveDir;
        }

        private void btnFileSendDir_Click(object sender, EventArgs e)
        {
            SelectFolder(txtFileSendDir);
        }

        private void btnFileSaveDir_Click(object sender, EventArgs e)
        {
            SelectFolder(txtFileSaveDir);
        }

        private void SelectFolder(TextBox txtFolder)
        {
            // Starts the dialog at the folder already typed; if the user cancels, the box keeps
            // its old text.
            folderBrowserDialog1.SelectedPath = txtFolder.Text.Trim();
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                txtFolder.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// 保存：两个目录都不能为空，不存在的目录先建立，建立不了的不保存
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            string sendDir = txtFileSendDir.Text.Trim();
            string saveDir = txtFileSaveDir.Text.Trim();
            // The save directory is checked only when the send directory passed, so at most one
            // message shows and focus lands on the first bad box.
            if (!CheckFolder(txtFileSendDir, sendDir) || !CheckFolder(txtFileSaveDir, saveDir))
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ClsParameterControl.savevalue("ssFileSendDir", sendDir);
                ClsParameterControl.savevalue("ssFileSaveDir", saveDir);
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
            // Reached only after both values were written; on a write failure the method returns
            // earlier and ClsGlobal keeps its old directories.
            ClsGlobal.ssFileSendDir = sendDir;
            ClsGlobal.ssFileSaveDir = saveDir;
            this.DialogResult = DialogResult.OK;
            ClsFormInfo.ShowEditSuccess(this);
        }

        private bool CheckFolder(TextBox txtFolder, string folder)
        {
            if (folder.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtFolder.Focus();
                return false;
            }
            try
            {
                // A missing directory is created together with any missing parent folders; a path
                // that cannot be created ends in the error below, and nothing is saved.
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, "创建目录失败：" + folder, ex);
                txtFolder.Focus();
                return false;
            }
            return true;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
