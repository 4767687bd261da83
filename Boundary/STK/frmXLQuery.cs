namespace Boundary.STK
{
    /// <summary>
    /// 数据查询（XLSOFT 版）：frmMain1 为 XLSOFT 版本打开的查询画面。
    /// 本版本的扫描数据在接收时已按版本处理，查询、导出、删除和保存到数据库与通用数据查询（frmQuery）相同。
    /// </summary>
    public class frmXLQuery : frmQuery
    {
    }
}
