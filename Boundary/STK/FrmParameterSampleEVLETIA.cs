namespace Boundary.STK
{
    /// <summary>
    /// 参数设置窗口（EVLETIA 版本，主窗口的[系统设置]打开）：通用的参数设置窗口。
    /// </summary>
    public class FrmParameterSampleEVLETIA : Boundary.BRATANIA.FrmParameterSample
    {
    }
}
