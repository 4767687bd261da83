namespace Boundary.STK
{
    /// <summary>
    /// 数据查询窗体（主窗体“查询”按钮打开的通用查询画面）。
    /// 画面、布局（frmHZCSQuery.resx）和全部功能都是 frmHZCSQuery 的：本类只是主窗体使用的名称，
    /// 另加 setFileOPControl，让主窗体为某些版本换入自己的导出控制类。
    /// </summary>
    public class frmQuery : frmHZCSQuery
    {
        /// <summary>
        /// 设置导出文件用的控制类（如 HDSOFT 版本的 ClsHDFileOPControl），在 ShowDialog 之前调用。
        /// </summary>
        /// <param name="objControl">导出控制类</param>
        public void setFileOPControl(Control.STK.ClsFileOPControl objControl)
        {
            this.objFileOPControl = objControl;
        }
    }
}
