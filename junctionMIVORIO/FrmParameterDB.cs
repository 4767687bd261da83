namespace junctionMIVORIO
{
    /// <summary>
    /// 业务数据库设置（查询窗口的“参数设置”经 DataAccess.CreateParameterDB 打开）：即程序的业务数据库设置窗口。
    /// </summary>
    public class FrmParameterDB : Boundary.BRATANIA.FrmParameterDB
    {
    }
}
