namespace Boundary.STK
{
    /// <summary>
    /// 盘点差异查询（LYPD 版）：frmMain1 为 LYPD 版本打开的盘点差异查询。本版本没有自己的差异控制类，查询和导出与通用盘点差异查询（frmXSLDiffQuery）相同。
    /// </summary>
    public class frmLYDiffQuery : frmXSLDiffQuery
    {
    }
}
