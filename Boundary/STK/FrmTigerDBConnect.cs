namespace Boundary.STK
{
    /// <summary>
    /// 数据库连接设置（FrmTigerParameterSample 打开）：通用的连接设置窗口，确定时加密保存连接串。
    /// </summary>
    public class FrmTigerDBConnect : Boundary.BRATANIA.FrmDBConnect
    {
    }
}
