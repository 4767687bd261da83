/*
 * Holds shared form helpers; SetupDataGridView sets a result grid to read-only, whole-row,
 * multi-select display.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 窗体公共处理
    /// </summary>
    public static class ClsFormProcess1
    {
        /// <summary>
        /// 设置查询结果表格：只读、整行选择（可多选，删除按选中行进行）、隔行底色
        /// </summary>
        public static void SetupDataGridView(DataGridView dgv)
        {
            if (dgv == null)
            {
                return;
            }
            // ReadOnly and the two Allow flags together stop cell edits, new rows and removal by
            // the Delete key.
            dgv.ReadOnly = true;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.MultiSelect = true;
            dgv.AlternatingRowsDefaultCellStyle.BackColor = Color.AliceBlue;
        }
    }
}
