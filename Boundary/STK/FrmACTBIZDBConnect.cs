namespace Boundary.STK
{
    /// <summary>
    /// 数据库连接设置（PRIRAZO、ACTSISS 版本的参数设置窗口打开）：通用的连接设置窗口，确定时加密保存连接串。
    /// </summary>
    public class FrmACTBIZDBConnect : Boundary.BRATANIA.FrmDBConnect
    {
    }
}
