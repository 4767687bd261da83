/*
 * Provides a base form for edition-specific query screens built on frmQuery. A subclass creates
 * its own toolbar items and passes them to AddToolItem, which takes their captions from the
 * subclass's resources and places them right after the export button. The other helpers support a
 * button handler: it can rerun the query and read the grid's table, ask for a file name, read the
 * export layout, and report the result. Every lookup finds a base control by its name
 * ("toolStrip1", "dgvData", "tsBtnQuery", "tsbtnExport"), so the base form must keep those names.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Boundary.BRATANIA;
using Control.STK;
using BRATENO.Properties;

namespace Boundary.STK
{
    /// <summary>
    /// 版本数据查询画面的基类：通用数据查询（frmQuery）的画面和功能不变，
    /// 另在工具栏的“导出”后面加上本版本自己的按钮（由子类创建，标题取自子类的资源），
    /// 这些按钮按画面上的条件重新查询，再用本版本的控制类处理查询结果。
    /// </summary>
    public class frmEditionQuery : frmQuery
    {
        /// <summary>
        /// 读取导出格式（FileFormat 的 EXPORTOUT 设置）
        /// </summary>
        protected ClsFileFormatControl objEditionFormatControl = new ClsFileFormatControl();

        /// <summary>
        /// 在工具栏“导出”按钮后面加入本版本的按钮；按钮及其下拉项的标题取自子类的资源（名称.Text）
        /// </summary>
        protected void AddToolItem(ToolStripItem item)
        {
            // GetType() returns the runtime subclass, so the captions come from the subclass's
            // resources rather than this base form's. ApplyResources matches keys by the item's
            // Name, so Name must be set before the call.
            ComponentResourceManager resources = new ComponentResourceManager(GetType());
            resources.ApplyResources(item, item.Name);
            ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
            if (dropDownItem != null)
            {
                // Only the direct drop-down children are localized here; deeper nested items keep
                // their current text.
                foreach (ToolStripItem subItem in dropDownItem.DropDownItems)
                {
                    resources.ApplyResources(subItem, subItem.Name);
                }
            }
            ToolStrip toolStrip = (ToolStrip)this.Controls["toolStrip1"];
            // If "tsbtnExport" is not found, IndexOf returns -1 and the item is inserted at index
            // 0, the start of the strip.
            toolStrip.Items.Insert(toolStrip.Items.IndexOf(toolStrip.Items["tsbtnExport"]) + 1, item);
        }

        /// <summary>
        /// 工具栏上通用画面的按钮
        /// </summary>
        protected ToolStripItem GetToolItem(string name)
        {
            ToolStrip toolStrip = (ToolStrip)this.Controls["toolStrip1"];
            return toolStrip.Items[name];
        }

        /// <summary>
        /// 按画面上的条件重新查询（与按“查询”按钮相同），返回表格中显示的结果；
        /// 没有数据时提示并返回 null
        /// </summary>
        protected DataTable RequeryData()
        {
            // PerformClick runs the query handler synchronously, so the grid's DataSource is
            // already replaced when it is read next. A disabled or hidden query button makes
            // PerformClick do nothing, and the old grid contents are read instead.
            GetToolItem("tsBtnQuery").PerformClick();
            DataGridView dgvData = (DataGridView)this.Controls["dgvData"];
            // A DataSource that is not a DataTable gives null here and is reported as no data.
            DataTable dtShown = dgvData.DataSource as DataTable;
            if (dtShown == null || dtShown.Rows.Count == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsNoData);
                return null;
            }
            return dtShown;
        }

        /// <summary>
        /// 选择导出文件；取消时返回空字符串
        /// </summary>
        protected string AskExportFileName(string filter)
        {
            using (SaveFileDialog sfdEdition = new SaveFileDialog())
            {
                sfdEdition.Filter = filter;
                if (DialogResult.OK != sfdEdition.ShowDialog(this))
                {
                    // An empty string means the dialog was cancelled, so callers must test for it
                    // before writing.
                    return string.Empty;
                }
                return sfdEdition.FileName;
            }
        }

        /// <summary>
        /// 导出设置是否带标题行
        /// </summary>
        protected bool ExportHasTitle
        {
            get
            {
                // Only the exact value "Y" counts as having a title row; any other value means no
                // title.
                return objEditionFormatControl.getFileFormatValue(ClsFileFormatControl.FILEEXPORT + "OUT", ClsFileFormatControl.HASTITLE).Equals("Y");
            }
        }

        /// <summary>
        /// 导出设置的分隔符；定长（Fixed）时为空
        /// </summary>
        protected string ExportSeparator
        {
            get
            {
                string fileSeparator = objEditionFormatControl.getFileFormatValue(ClsFileFormatControl.FILEEXPORT + "OUT", ClsFileFormatControl.SEPARATER);
                // The fixed-length setting yields an empty separator, so callers can test for
                // empty to write fixed-width output.
                if (fileSeparator.Equals(ClsFileFormatControl.SEPARATERFASTENLEN))
                {
                    return string.Empty;
                }
                return objEditionFormatControl.getSeparator(fileSeparator).ToString();
            }
        }

        /// <summary>
        /// 显示导出结果
        /// </summary>
        protected void ShowExportResult(bool isOK)
        {
            if (isOK)
            {
                ClsFormInfo.ShowInformation(this, CommResource.rsExportSuccess);
            }
            else
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail);
            }
        }
    }
}
