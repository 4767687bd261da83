namespace Boundary.STK
{
    /// <summary>
    /// 数据库连接设置（FrmCYMain 打开）：通用的连接设置窗口，确定时加密保存连接串。
    /// </summary>
    public class FrmCYDBConnect : Boundary.BRATANIA.FrmDBConnect
    {
    }
}
