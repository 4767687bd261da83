/*
 * Lists the values of one column of a DataTable and returns the one the user picks. The caller
 * fills the list with setData, shows the form modally and reads selectvalue when the result is OK.
 * Cancel, Escape or an empty list leave selectvalue empty.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 选择窗体：列出表中一列的值，选一个返回（如导入Excel时选择工作表）
    /// setData before ShowDialog; after DialogResult.OK the chosen text is in selectvalue.
    /// </summary>
    public partial class FrmShowSelect : Form
    {
        /// <summary>
        /// 选中的值（确定后有效）
        /// </summary>
        public string selectvalue = string.Empty;

        public FrmShowSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置可选的数据
        /// </summary>
        /// <param name="dtData">数据表</param>
        /// <param name="nColumn">显示并返回的列</param>
        public void setData(DataTable dtData, int nColumn)
        {
            lstSelect.Items.Clear();
            // Clearing first means a reused form never returns an earlier value; a null table or a
            // column index outside 0..Columns.Count-1 leaves the list empty.
            selectvalue = string.Empty;
            if (dtData == null || nColumn < 0 || nColumn >= dtData.Columns.Count)
            {
                return;
            }
            foreach (DataRow dr in dtData.Rows)
            {
                // Values are trimmed, DBNull gives an empty string, and duplicate values stay as
                // separate items.
                lstSelect.Items.Add(dr[nColumn].ToString().Trim());
            }
            if (lstSelect.Items.Count > 0)
            {
                lstSelect.SelectedIndex = 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Double-click also comes here and can arrive with no item selected.
            if (lstSelect.SelectedIndex < 0)
            {
                return;
            }
            selectvalue = lstSelect.SelectedItem.ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            selectvalue = string.Empty;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void lstSelect_DoubleClick(object sender, EventArgs e)
        {
            btnOK_Click(sender, e);
        }

        private void lstSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = lstSelect.SelectedIndex >= 0;
        }
    }
}
