/*
 * Edits the import and export format definitions held by ClsFileFormatControl: a grid of per-field
 * rows plus the file-level settings of the selected format type. The load handler can strip import
 * types from the two parallel type lists, then selecting the first type triggers LoadData, which
 * reads the field rows and settings and shows only the columns and controls for that direction.
 * Saving validates through CheckValues, writes the changed field rows and every file setting, then
 * reloads so change tracking starts clean. cmbFileType/cmbFileTypeParams and
 * cmbFileKindList/cmbFileKindFlag/fileKindValues are index-aligned, and the code relies on that
 * pairing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Control.STK;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 文件格式设置
    /// 编辑 FileFormat 中导入、导出文件的格式：
    /// 导入类型（GOODS、BILLS、USERS、STOCK、VENDOR、CUSTOMER、Color、Cize）的字段行设置导入的列号（从 1 开始）
    /// 和定长时的长度，&lt;类型&gt;IN 设置行为文件类型、分隔符、标题行，由 ClsDataControl.importdata 读取；
    /// 导出类型（EXPORT、EXPORT_2）的字段行设置导出的顺序和定长时的长度，&lt;类型&gt;OUT 设置行另有定长字段间隔符、
    /// 引号、数字不加引号、小数位数和没有数据时是否导出，由 ClsFileOPControl 的各导出方法和查询窗体读取。
    /// 字段标题保存在当前界面语言的格式表中。
    /// </summary>
    public partial class FrmParameterFile2 : Form
    {
        /// <summary>
        /// setType 的参数：全部格式（主窗口“文件格式”、参数设置窗体的“文件格式”按钮，不调用 setType 时也是它）
        /// </summary>
        public const int TYPEALL = 0;

        /// <summary>
        /// setType 的参数：只有导出格式（查询窗体的“设置导出格式”按钮）
        /// </summary>
        public const int TYPEEXPORT = 1;

        /// <summary>
        /// Stored flag values; every check compares with "Y" only, so an empty or unexpected value
        /// counts as off.
        /// </summary>
        private const string FLAGYES = "Y";
        private const string FLAGNO = "N";

        /// <summary>
        /// 导入支持的文件类型（ClsDataControl.importdata）
        /// </summary>
        private static readonly string[] IMPORTFILETYPES = new string[] {
            ClsFileFormatControl.FILETYPEEXCEL, ClsFileFormatControl.FILETYPECSV, ClsFileFormatControl.FILETYPETXT, ClsFileFormatControl.FILETYPEDBF };

        /// <summary>
        /// 导出支持的文件类型（查询窗体的导出）
        /// </summary>
        private static readonly string[] EXPORTFILETYPES = new string[] {
            ClsFileFormatControl.FILETYPEEXCEL, ClsFileFormatControl.FILETYPECSV, ClsFileFormatControl.FILETYPETXT, ClsFileFormatControl.FILETYPEXML,
            ClsFileFormatControl.FILETYPECLIPBOARD, ClsFileFormatControl.FILETYPECURSOR };

        /// <summary>
        /// Created in the Load handler only if it is still null.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess = null;
        private ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();
        /// <summary>
        /// Field rows of the selected type; null when no type is selected or getFileFormat returns
        /// null, and the save handler then does nothing.
        /// </summary>
        private DataTable dtData = null;
        /// <summary>
        /// Defaults to TYPEALL, so a form shown without calling setType lists every format.
        /// </summary>
        private int formType = TYPEALL;

        /// <summary>
        /// cmbFileKind 各项对应的文件类型值
        /// </summary>
        private List<string> fileKindValues = new List<string>();

        public FrmParameterFile2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 选择可以设置的格式，在 ShowDialog 之前调用
        /// </summary>
        /// <param name="type">TYPEALL(0) 全部格式；TYPEEXPORT(1) 只有导出格式</param>
        public void setType(int type)
        {
            // The filtering happens only in the Load handler, so a call after the form is shown
            // does not change the list.
            formType = type;
        }

        private void FrmParameterFile2_Load(object sender, EventArgs e)
        {
            if (null == pClsFormProcess)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            if (formType == TYPEEXPORT)
            {
                // cmbFileTypeParams 与 cmbFileType 的项一一对应，两边同时去掉导入格式。
                for (int i = cmbFileTypeParams.Items.Count - 1; i >= 0; i--)
                {
                    // Walking from the end keeps the remaining indices valid after RemoveAt; e.g.
                    // with [GOODS, EXPORT, BILLS], index 2 and then 0 are removed, leaving
                    // [EXPORT] in both lists.
                    if (!IsExportType(cmbFileTypeParams.Items[i].ToString()))
                    {
                        cmbFileTypeParams.Items.RemoveAt(i);
                        cmbFileType.Items.RemoveAt(i);
                    }
                }
            }
            // Always opens on the field grid tab.
            tabControl1.SelectedIndex = 0;
            if (cmbFileType.Items.Count > 0)
            {
                // 选中第一项时由 SelectedIndexChanged 载入格式。
                cmbFileType.SelectedIndex = 0;
            }
        }

        private static bool IsExportType(string fileType)
        {
            // A prefix match, so any type name beginning with FILEEXPORT, including a suffixed
            // variant, is handled as an export format.
            return fileType.StartsWith(ClsFileFormatControl.FILEEXPORT);
        }

        private string GetFileType()
        {
            // An empty result means no format; LoadData and the save handler both stop on it.
            if (cmbFileType.SelectedIndex < 0)
            {
                return string.Empty;
            }
            // The shown text comes from cmbFileType, while the stored key is taken from the same
            // index of cmbFileTypeParams.
            return cmbFileTypeParams.Items[cmbFileType.SelectedIndex].ToString();
        }

        /// <summary>
        /// 文件设置行的类型：导入格式为 &lt;类型&gt;IN，导出格式为 &lt;类型&gt;OUT
        /// </summary>
        private static string GetSettingType(string fileType)
        {
            // E.g. "GOODS" gives "GOODSIN", while an export type gets "OUT" appended.
            return fileType + (IsExportType(fileType) ? "OUT" : "IN");
        }

        private void cmbFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 换类型时重新载入，未保存的修改不保留。
            LoadData();
        }

        /// <summary>
        /// 恢复：重新载入当前格式保存的设置
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            // Cleared first so that an empty selection or a null table leaves an empty grid rather
            // than the previous type's rows.
            dgFields.DataSource = null;
            dtData = null;
            string fileType = GetFileType();
            if (fileType.Length == 0)
            {
                return;
            }
            bool isExport = IsExportType(fileType);

            dtData = objFileFormatControl.getFileFormat(fileType);
            if (dtData != null)
            {
                // 表格的是否列只接受 Y、N。
                foreach (DataRow row in dtData.Rows)
                {
                    // Rows with an empty or other flag are shown as "N".
                    if (!row["bimportFlag"].ToString().Equals(FLAGYES))
                    {
                        row["bimportFlag"] = FLAGNO;
                    }
                    if (!row["bexportFlag"].ToString().Equals(FLAGYES))
                    {
                        row["bexportFlag"] = FLAGNO;
                    }
                }
                // Accepting here keeps the normalisation above from counting as an edit, so
                // GetChanges at save time sees only the user's changes.
                dtData.AcceptChanges();
                // Only the designer's columns appear; the table's other columns stay hidden.
                dgFields.AutoGenerateColumns = false;
                dgFields.DataSource = dtData.DefaultView;
            }
            // The other direction's columns are hidden, not removed, so their values stay in the
            // rows and are saved unchanged.
            bimportFlag.Visible = !isExport;
            nimportIndex.Visible = !isExport;
            nimportLen.Visible = !isExport;
            bexportFlag.Visible = isExport;
            nexportIndex.Visible = isExport;
            nexportLen.Visible = isExport;

            string settingType = GetSettingType(fileType);
            FillFileKind(isExport, objFileFormatControl.getFileFormatValue(settingType, ClsFileFormatControl.FILETYPE));
            cmbSeparater.Text = objFileFormatControl.getFileFormatValue(settingType, ClsFileFormatControl.SEPARATER);
            // Only a stored "Y" checks the box.
            ckbHasTitle.Checked = objFileFormatControl.getFileFormatValue(settingType, ClsFileFormatControl.HASTITLE).Equals(FLAGYES);

            gpbExport.Visible = isExport;
            if (isExport)
            {
                txtFixedSeparater.Text = objFileFormatControl.getFileFormatValue(settingType, ClsFileFormatControl.FIXEDSEPARATER);
                cmbQuote.Text = objFileFormatControl.getFileFormatValue(settingType, ClsFileFormatControl.QUOTE);
                ckbNumberExcept.Checked = objFileFormatControl.getFileFormatValue(settingType, ClsFileFormatControl.NUMBEREXCEPT).Equals(FLAGYES);
                // The stored digit count is trimmed and looked up among the items; if it is not
                // listed, "2" is chosen, and if "2" is missing as well the index stays -1, with
                // nothing selected.
                cmbNumberDigit.SelectedIndex = cmbNumberDigit.Items.IndexOf(objFileFormatControl.getFileFormatValue(settingType, ClsFileFormatControl.NUMBERDIGIT).Trim());
                if (cmbNumberDigit.SelectedIndex < 0)
                {
                    cmbNumberDigit.SelectedIndex = cmbNumberDigit.Items.IndexOf("2");
                }
                ckbAllowNull.Checked = objFileFormatControl.getFileFormatValue(settingType, ClsFileFormatControl.ALLOWNULL).Equals(FLAGYES);
            }
        }

        /// <summary>
        /// 填写文件类型：导入或导出支持的类型（名称取自 cmbFileKindList，与 cmbFileKindFlag 中的值一一对应）。
        /// 保存的类型不在其中时（例如某版本专用的类型）也列出，原样保留。
        /// </summary>
        private void FillFileKind(bool isExport, string value)
        {
            string[] allowed = isExport ? EXPORTFILETYPES : IMPORTFILETYPES;
            cmbFileKind.Items.Clear();
            fileKindValues.Clear();
            // cmbFileKindFlag holds the stored values and cmbFileKindList the names at the same
            // indices; only kinds allowed for the direction are copied.
            for (int i = 0; i < cmbFileKindFlag.Items.Count; i++)
            {
                string kind = cmbFileKindFlag.Items[i].ToString();
                if (Array.IndexOf(allowed, kind) >= 0)
                {
                    cmbFileKind.Items.Add(cmbFileKindList.Items[i].ToString());
                    fileKindValues.Add(kind);
                }
            }
            // A non-empty stored value outside the allowed list is appended under its own text, so
            // saving without touching it writes it back as it was.
            value = value.Trim();
            if (value.Length > 0 && !fileKindValues.Contains(value))
            {
                cmbFileKind.Items.Add(value);
                fileKindValues.Add(value);
            }
            // An empty stored value is not found (-1) and falls back to the first entry.
            cmbFileKind.SelectedIndex = fileKindValues.IndexOf(value);
            if (cmbFileKind.SelectedIndex < 0)
            {
                cmbFileKind.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Empty, DBNull or non-numeric text yields 0, which the checks below reject as less than
        /// 1.
        /// </summary>
        private static int GetNumber(DataRow row, string column)
        {
            int number;
            if (int.TryParse(row[column].ToString(), out number))
            {
                return number;
            }
            return 0;
        }

        /// <summary>
        /// 检查设置，不正确时提示并返回 false
        /// </summary>
        private bool CheckValues(bool isExport, string fileKind, string separater)
        {
            // Only text-like kinds need a separator; Excel, DBF and XML are saved without one.
            if ((fileKind.Equals(ClsFileFormatControl.FILETYPECSV) || fileKind.Equals(ClsFileFormatControl.FILETYPETXT)
                || fileKind.Equals(ClsFileFormatControl.FILETYPECLIPBOARD) || fileKind.Equals(ClsFileFormatControl.FILETYPECURSOR))
                && separater.Length == 0)
            {
                tabControl1.SelectedTab = tabPage2;
                ClsFormInfo.ShowWarning(this, "请选择分隔符！");
                cmbSeparater.Focus();
                return false;
            }
            // The fixed-length case is chosen by the separator value, not by the file kind.
            bool isFixed = separater.Equals(ClsFileFormatControl.SEPARATERFASTENLEN);
            string flagColumn = isExport ? "bexportFlag" : "bimportFlag";
            string lenColumn = isExport ? "nexportLen" : "nimportLen";
            int usedCount = 0;
            // Only rows flagged for the current direction are checked, and the first failing row
            // stops the check with its warning.
            foreach (DataRow row in dtData.Rows)
            {
                if (!row[flagColumn].ToString().Equals(FLAGYES))
                {
                    continue;
                }
                usedCount++;
                string title = row["ctitle"].ToString().Trim();
                if (title.Length == 0)
                {
                    ShowFieldWarning(row, "标题不能为空！");
                    return false;
                }
                // 导入按列号取值（第 1 列为 1）。
                if (!isExport && GetNumber(row, "nimportIndex") < 1)
                {
                    ShowFieldWarning(row, "导入列号必须大于 0！");
                    return false;
                }
                // 定长文件按每个字段的长度读写。
                if (isFixed && GetNumber(row, lenColumn) < 1)
                {
                    ShowFieldWarning(row, "定长格式的长度必须大于 0！");
                    return false;
                }
            }
            // Every row passing is not enough; at least one field must be flagged.
            if (usedCount == 0)
            {
                tabControl1.SelectedTab = tabPage1;
                ClsFormInfo.ShowWarning(this, isExport ? "请至少选择一个导出字段！" : "请至少选择一个导入字段！");
                return false;
            }
            return true;
        }

        private void ShowFieldWarning(DataRow row, string message)
        {
            tabControl1.SelectedTab = tabPage1;
            // The field name is put in front of the message so the user can find the row.
            ClsFormInfo.ShowWarning(this, row["cfieldName"].ToString() + "：" + message);
        }

        /// <summary>
        /// 保存：字段设置（只保存修改过的字段）和文件设置
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            string fileType = GetFileType();
            if (fileType.Length == 0 || dtData == null)
            {
                return;
            }
            // Commits the cell still being edited, otherwise its value would be missing from
            // GetChanges.
            dgFields.EndEdit();
            bool isExport = IsExportType(fileType);
            string settingType = GetSettingType(fileType);
            // Math.Max turns a -1 selection into the first entry.
            string fileKind = fileKindValues[Math.Max(0, cmbFileKind.SelectedIndex)];
            // 只有一个空格的分隔符原样保存（空格分隔），其他去掉首尾空格。
            string separater = cmbSeparater.Text;
            // E.g. " " stays " " (space separated), " , " becomes ",", and "" stays empty and
            // fails CheckValues for CSV or TXT.
            if (separater.Trim().Length > 0)
            {
                separater = separater.Trim();
            }
            if (!CheckValues(isExport, fileKind, separater))
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // GetChanges returns only the rows changed since the AcceptChanges in LoadData, or
                // null when there are none.
                DataTable changes = dtData.GetChanges();
                if (changes != null)
                {
                    foreach (DataRow row in changes.Rows)
                    {
                        // The trim applies to the copied change row that is saved; the title shown
                        // in dtData keeps its spaces until the reload.
                        row["ctitle"] = row["ctitle"].ToString().Trim();
                        objFileFormatControl.updateFileFormat(row);
                    }
                }
                // File settings are always written, even when no field row changed.
                objFileFormatControl.updateFileFormatValue(settingType, ClsFileFormatControl.FILETYPE, fileKind);
                objFileFormatControl.updateFileFormatValue(settingType, ClsFileFormatControl.SEPARATER, separater);
                objFileFormatControl.updateFileFormatValue(settingType, ClsFileFormatControl.HASTITLE, ckbHasTitle.Checked ? FLAGYES : FLAGNO);
                if (isExport)
                {
                    // The fixed-length separator is saved untrimmed, so spaces typed into it are
                    // kept, unlike the quote.
                    objFileFormatControl.updateFileFormatValue(settingType, ClsFileFormatControl.FIXEDSEPARATER, txtFixedSeparater.Text);
                    objFileFormatControl.updateFileFormatValue(settingType, ClsFileFormatControl.QUOTE, cmbQuote.Text.Trim());
                    objFileFormatControl.updateFileFormatValue(settingType, ClsFileFormatControl.NUMBEREXCEPT, ckbNumberExcept.Checked ? FLAGYES : FLAGNO);
                    objFileFormatControl.updateFileFormatValue(settingType, ClsFileFormatControl.NUMBERDIGIT, cmbNumberDigit.Text);
                    // 这一设置行不一定存在，没有时插入。
                    objFileFormatControl.updateFileFormatValueSELECT(settingType, ClsFileFormatControl.ALLOWNULL, ckbAllowNull.Checked ? FLAGYES : FLAGNO);
                }
            }
            catch (Exception ex)
            {
                // The handler returns without reloading, so the grid keeps the user's edits for
                // another attempt.
                ClsFormInfo.ShowSaveFail(this, ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // Reloading resets change tracking, so the next save does not resend the rows just
            // written.
            LoadData();
            ClsFormInfo.ShowEditSuccess(this);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Closes without saving; unsaved edits are dropped.
            this.Close();
        }

        /// <summary>
        /// 列号、长度等数值列输入了非数字：提示，留在编辑状态（按 Esc 恢复原值）
        /// </summary>
        private void dgFields_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Without this the grid would raise the error as an exception or show its own dialog.
            e.ThrowException = false;
            // Only parse and commit failures are handled; cancelling keeps the cell in edit mode
            // with the bad text, and errors in other contexts are ignored silently.
            if ((e.Context & (DataGridViewDataErrorContexts.Parsing | DataGridViewDataErrorContexts.Commit)) != 0)
            {
                e.Cancel = true;
                ClsFormInfo.ShowWarning(this, "请输入数字！");
            }
        }
    }
}
