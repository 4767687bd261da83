namespace Boundary.STK
{
    /// <summary>
    /// 参数设置窗口（ACTSISS 版本，主窗口的[系统设置]打开）：与 PRIRAZO 版本的参数设置相同，
    /// 业务数据库连接由 FrmACTBIZDBConnect 设置。
    /// </summary>
    public class FrmACTParameterSample : FrmPRIRAZOParameterSample
    {
    }
}
