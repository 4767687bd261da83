namespace Boundary.BRATANIA
{
    /// <summary>
    /// 参数设置窗口（CYSOFT 版本，主窗口的[系统设置]打开，433设置窗口由 set433SetupForm 传入）：
    /// 通用的参数设置窗口。
    /// </summary>
    public class FrmFZParameterSample : FrmParameterSample
    {
    }
}
