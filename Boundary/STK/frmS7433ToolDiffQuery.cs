namespace Boundary.STK
{
    /// <summary>
    /// 盘点差异查询（S7433TOOL 版）：frmMain1 的“差异查询”（S7433TOOL 版）打开的画面。账面资料由主窗体的导入（ClsS7433ToolFileOPControl.ImportExcel）写入商品表，差异查询和导出与通用盘点差异查询（frmXSLDiffQuery）相同。
    /// </summary>
    public class frmS7433ToolDiffQuery : frmXSLDiffQuery
    {
    }
}
